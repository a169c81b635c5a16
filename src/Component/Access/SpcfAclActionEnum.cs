namespace Intuit.Spc.Foundations.Component.Access
{

    /// <summary>
    /// ACL action enumeration.
    /// </summary>
    /// 
    /// <module>Foundations Core [id=spc.fv.core] [category=core]</module>
    /// <domain>Foundations.Component</domain>
    /// <lifecycle>POJO</lifecycle>
    /// <thread-safety>Not thread safe.</thread-safety>
    public sealed class SpcfAclActionEnum : ISpcfAclAction
    {
        /// <summary>
        /// Actual instances to enumerate.
        /// </summary>
        public static readonly SpcfAclActionEnum Read        = new SpcfAclActionEnum(0, "Read");
        /// <summary>
        /// Ids run 0 to 3 in declaration order; Parse(int) matches against these values.
        /// </summary>
        public static readonly SpcfAclActionEnum Write       = new SpcfAclActionEnum(1, "Write");
        public static readonly SpcfAclActionEnum ReadWrite   = new SpcfAclActionEnum(2, "ReadWrite");
        public static readonly SpcfAclActionEnum FullControl = new SpcfAclActionEnum(3, "FullControl");




        /// <summary>
        /// Instance variables.
        /// </summary>
        int mId       = -1;
        /// <summary>
        /// An instance built by the private default constructor keeps Id -1 and an empty name, so
        /// neither Parse matches it.
        /// </summary>
        string mName  = "";




        /// <summary>
        /// Instance default constructor.
        /// </summary>
        private SpcfAclActionEnum() { }


        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="name">Name.</param>
        private SpcfAclActionEnum(int id, string name) 
        {
            this.Id   = id; 
            this.Name = name;
        }
        


        /// <summary>
        /// Parse the string value to obtain an SpcfAclActionEnum. 
        /// </summary>
        /// 
        /// <param name="name">Value to parse.</param>
        ///        
        /// <returns>The SpcfAclActionEnum instance if parseable, null otherwise.</returns>
        public static SpcfAclActionEnum Parse(string name)
        {
            // Matching ignores case, for example "READ" and "Read" both yield Read; a null name
            // throws rather than returning null.
            string parseMe = name.ToLower();

            if (parseMe.Equals("read"))        return Read;
            if (parseMe.Equals("write"))       return Write;
            if (parseMe.Equals("readwrite"))   return ReadWrite;
            if (parseMe.Equals("fullcontrol")) return FullControl;
            
            // Unknown names return null rather than throwing, so callers must check the result.
            return null;
        }


        /// <summary>
        /// Parse the integer value to obtain an SpcfAclActionEnum. 
        /// </summary>
        /// 
        /// <param name="id">Value to parse.</param>
        ///        
        /// <returns>The SpcfAclActionEnum instance if parseable, null otherwise.</returns>
        public static SpcfAclActionEnum Parse(int id)
        {
            if (id == Read.Id)        return Read;
            if (id == Write.Id)       return Write;
            if (id == ReadWrite.Id)   return ReadWrite;
            if (id == FullControl.Id) return FullControl;
            
            // Any id outside 0 to 3, including -1, yields null.
            return null;
        }




        /// <summary>
        /// Produce a string representation.
        /// 
        /// The ToString method returns the enumeration
        /// as a printable string.
        /// 
        /// </summary>
        /// 
        /// <returns>The object in printable string format.</returns>
        public override string ToString()
        {
            return this.Name;
        }
        


        /// <summary>
        /// Equality check.
        /// 
        /// When two enumerated objects are considered equal if they
        /// are the same type, and if their names are equal.
        /// 
        /// </summary>
        /// 
        /// <param name="action">Another object to be tested for equality.</param>
        /// 
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public bool Equals(SpcfAclActionEnum action)
        {
            // Both Id and Name must match; a null argument throws because action.Id is read
            // without a check.
            bool typeMatch = this.Id == action.Id;
            bool nameMatch = this.Name != null && action.Name != null && this.Name.Equals(action.Name);

            // This is an overload, not an override of object.Equals, so collections and
            // object-typed comparisons still use reference equality.
            return typeMatch ? nameMatch : false;
        }


        /// <summary>
        /// ID.
        /// </summary>
        public int Id
        {
            get { return mId; }
            private set { this.mId = value; }
        }


        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            get { return mName; }
            private set { this.mName = value; }
        }
    }
}
