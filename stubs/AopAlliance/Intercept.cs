// Stand-in for AopAlliance (not served by any package registry here): the method interception
// contract that an interceptor implements and a proxy calls.
using System.Reflection;

namespace AopAlliance.Intercept
{
    /// <summary>
    /// One call of a method, held by a proxy until an interceptor lets it go on.
    /// </summary>
    public interface IMethodInvocation
    {
        MethodInfo Method { get; }

        object This { get; }

        /// <summary>
        /// Goes on with the call and gives its result.
        /// </summary>
        object Proceed();
    }

    /// <summary>
    /// Wraps calls of methods.
    /// </summary>
    public interface IMethodInterceptor
    {
        object Invoke(IMethodInvocation invocation);
    }
}
