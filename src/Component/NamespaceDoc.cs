/*
 * Empty class placed in the namespace, with no members or behaviour.
 */
namespace Intuit.Spc.Foundations.Component
{
	class NamespaceDoc
	{
	}
}
