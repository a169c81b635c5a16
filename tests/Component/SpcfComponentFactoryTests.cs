/*
 * Tests the component factory. It loads object definitions from a file, or from a stream through
 * the context, and gives out components by name, type or default flag, with singleton or per-call
 * scope and with references between definitions. Definitions holds four objects: first refers to
 * second as Peer, second is marked Default, fresh is not a singleton, and managed has another
 * type. The constructor and Dispose reset the factory and context so each test loads its own
 * definitions.
 */
using System;
using System.IO;
using System.Text;
using Intuit.Spc.Foundations.Component.Context;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.ComponentSpecific.Context;
using Intuit.Spc.Foundations.Portability.Collections;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Component
{
    public class SpcfComponentFactoryTests : IDisposable
    {
        private static readonly string Definitions =
            TestSupport.Object("first", typeof(TestComponent), "><property name=\"Label\" value=\"alpha\"/><property name=\"Peer\" ref=\"second\"/>")
            + TestSupport.Object("second", typeof(TestComponent), "><property name=\"Default\" value=\"true\"/>")
            + TestSupport.Object("fresh", typeof(TestComponent), "singleton=\"false\">")
            + TestSupport.Object("managed", typeof(TestManaged), ">");

        public SpcfComponentFactoryTests()
        {
            TestSupport.ResetFactoryAndContext();
        }

        public void Dispose()
        {
            TestSupport.ResetFactoryAndContext();
        }

        [Fact]
        public void FactoryFromFileGivesComponentsByNameAndType()
        {
            // GetInstance both builds the factory from the file and installs it, and Instance
            // later returns it.
            ISpcfComponentFactory factory = SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(Definitions));

            TestComponent first = factory.GetComponent<TestComponent>("first");
            Assert.Equal("alpha", first.Label);
            // The Peer reference resolves to the same singleton that a fetch by name returns.
            Assert.Same(factory.GetComponent<TestComponent>("second"), first.Peer);
            Assert.Same(first, factory.GetComponent<TestComponent>("first", typeof(TestComponent)));
            // A non-singleton gives a new object on each fetch.
            Assert.NotSame(factory.GetComponent<TestComponent>("fresh"), factory.GetComponent<TestComponent>("fresh"));
            Assert.True(factory.ContainsComponent("fresh"));
            Assert.False(factory.ContainsComponent("nothing"));
            Assert.Equal(typeof(TestManaged), factory.GetComponentType("managed"));
            SpcfMap<string, TestComponent> components = factory.GetComponentsOfType<TestComponent>(typeof(TestComponent));
            // first, second and fresh are TestComponent, so the size is 3. managed is left out.
            Assert.Equal(3, components.Size);
            Assert.Same(first, components.GetItem("first"));
            // second is the only definition with Default set to true.
            Assert.Same(first.Peer, factory.GetDefaultComponentOfType<TestComponent>(typeof(TestComponent)));
            Assert.Same(SpcfComponentFactory.Instance, factory);
        }

        [Fact]
        public void ContextFromStreamLoadsTheFactory()
        {
            // The stream must hold the definitions inside an objects root element.
            byte[] xml = Encoding.UTF8.GetBytes("<objects>" + Definitions + "</objects>");
            // Constructing the context loads the factory as a side effect, and the object itself
            // is not kept.
            new SpcfAppContextImpl(new MemoryStream(xml));

            Assert.Equal("alpha", SpcfComponentFactory.Instance.GetComponent<TestComponent>("first").Label);
            // A second context built while a factory is loaded is refused.
            Assert.Throws<SpcfAppContextException>(() => new SpcfAppContextImpl(new MemoryStream(xml)));
        }

        [Fact]
        public void UnknownNamesOtherTypesAndTwoDefaultsAreRefused()
        {
            ISpcfComponentFactory factory = SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(Definitions
                + TestSupport.Object("another", typeof(TestComponent), "><property name=\"Default\" value=\"true\"/>")));

            Assert.Throws<SpcfComponentNotFoundException>(() => factory.GetComponent<TestComponent>("nothing"));
            Assert.Throws<SpcfComponentNotFoundException>(() => factory.GetComponentType("nothing"));
            // managed is a TestManaged, so asking for it as TestComponent is a type mismatch.
            Assert.Throws<SpcfComponentTypeMismatchException>(() => factory.GetComponent<object>("managed", typeof(TestComponent)));
            Assert.Throws<SpcfComponentFactoryException>(() => factory.GetDefaultComponentOfType<TestComponent>(typeof(TestComponent)));
        }

        [Fact]
        public void BadDefinitionsAndAFactoryWithNoneFail()
        {
            // Before any load, using Instance fails.
            Assert.Throws<SpcfComponentFactoryException>(() => SpcfComponentFactory.Instance.GetComponent<object>("first"));
            SpcfComponentFactory.Reset();
            // A type that cannot be resolved fails the whole load.
            Assert.Throws<SpcfComponentFactoryException>(() => SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions("<object id=\"x\" type=\"No.Such.Type, Nowhere\"/>")));
        }

        [Fact]
        public void ResetLetsAnotherFactoryLoad()
        {
            SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(Definitions));
            // Reset frees the singleton, so the next GetInstance loads only the new file.
            SpcfComponentFactory.Reset();
            ISpcfComponentFactory factory = SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(TestSupport.Object("only", typeof(TestComponent), ">")));

            Assert.True(factory.ContainsComponent("only"));
            Assert.False(factory.ContainsComponent("first"));
        }
    }
}
