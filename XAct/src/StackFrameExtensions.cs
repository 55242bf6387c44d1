namespace XAct
{
    using System;
    using System.Diagnostics;
    using System.Reflection;

    /// <summary>
    /// Extension methods to the <see cref="StackFrame"/> type.
    /// </summary>
    public static class StackFrameExtensions
    {

        /// <summary>
        /// Returns the declaring type of the method of the given <see cref="StackFrame"/>.
        /// </summary>
        /// <param name="stackFrame">The stack frame.</param>
        /// <returns></returns>
        public static Type GetDeclaringType(this StackFrame stackFrame)
        {
            return stackFrame.GetMethod().DeclaringType;
        }

        /// <summary>
        /// Gets the name of the parent method in given format:
        /// "declaringclass.method(int p1,datetime p2,type p3)".
        /// </summary>
        /// <param name="stackFrame">The stack frame.</param>
        /// <param name="includeClassName">if set to <c>true</c> [include class name].</param>
        /// <returns></returns>
        public static string GetMethodSignature(this StackFrame stackFrame, bool includeClassName = false)
        {
            MethodBase methodInfo = stackFrame.GetMethod();
            return methodInfo.ToStringSignature(includeClassName);
        }

    }
}
