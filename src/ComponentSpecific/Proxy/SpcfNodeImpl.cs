/*
 * Implements SpcfNode by keeping its URL in a plain field with no checks on get or set.
 * SpcfRestClientImpl reads this URL to address its requests.
 */
#region

using Intuit.Spc.Foundations.Component.Proxy;
using Intuit.Spc.Foundations.Portability.Net;

#endregion

namespace Intuit.Spc.Foundations.ComponentSpecific.Proxy
{
    public class SpcfNodeImpl : SpcfNode
    {
        /// <summary>
        /// Null until assigned. SpcfRestClientImpl.Send rejects a node whose URL is null.
        /// </summary>
        private SpcfUrl mUrl;
        public SpcfNodeImpl() : base() {}
        /// <summary>
        /// <see cref="ISpcfNode::URL"/>
        /// </summary>
        public override SpcfUrl URL
        {
            get { return mUrl; }
            set { mUrl = value; }
        }
    }
}
