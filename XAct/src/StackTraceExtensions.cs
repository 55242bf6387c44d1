namespace XAct
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Extension methods to the <see cref="StackTrace"/> type.
    /// </summary>
    public static class StackTraceExtensions
    {
        /// <summary>
        /// Returns the <see cref="StackFrame.GetDeclaringType"/> of the <paramref name="stackTraceFrameOffset"/>
        /// frames above this one.
        /// <para>
        /// Typically invoked with a <paramref name="stackTraceFrameOffset"/> of 0.
        /// </para>
        /// </summary>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <returns></returns>
        public static Type CurrentMethodDeclaringType(this StackTrace stackTrace, int stackTraceFrameOffset)
        {
            return stackTrace.GetFrame(stackTraceFrameOffset).GetDeclaringType();
        }



        /// <summary>
        /// Gets the name of the parent method in given format:
        /// "declaringclass.method(int p1,DateTime p2,Type p3)".        /// 
        /// </summary>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <returns></returns>
        public static string GetMethodSignature(this StackTrace stackTrace, int stackTraceFrameOffset)
        {
            return stackTrace.GetFrame(stackTraceFrameOffset).GetMethodSignature();
        }
    }
}
