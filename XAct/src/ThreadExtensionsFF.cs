namespace XAct
{
    using System;
    using System.Threading;

    /// <summary>
    /// Extension methods to the <see cref="Thread"/> type.
    /// </summary>
    public static class ThreadExtensionsFF
    {
        /// <summary>
        /// Gets the slot contents for the given slot name, and returns it.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="thread">The thread.</param>
        /// <param name="slotName">Name of the slot.</param>
        /// <returns></returns>
        [Obsolete("As per http://bit.ly/wScpJd, ThreadStatic is more performant.")]
        public static T GetTLSObject<T>(this Thread thread, string slotName)
        {
            // Thread.GetData is static and reads the calling thread's slot, so the value comes
            // from the caller's thread, not the one passed in.
            slotName.ValidateIsNotNullOrEmpty("slotName","A slot name is required.");

            // GetNamedDataSlot creates the named slot on first use, so an unset name gives null
            // data.
            LocalDataStoreSlot slot = Thread.GetNamedDataSlot(slotName);
            return Thread.GetData(slot).ConvertTo<T>();
        }

        /// <summary>
        /// Sets the given slot with the provided objects.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="thread">The thread.</param>
        /// <param name="slotName">Name of the slot.</param>
        /// <param name="obj">The object.</param>
        [Obsolete("As per http://bit.ly/wScpJd, ThreadStatic is more performant.")]
        public static void SetTLSObject<T>(this Thread thread, string slotName, T obj)
        {
            // An empty or missing name is rejected before a named slot is created.
            slotName.ValidateIsNotNullOrEmpty( "slotName","A slot is required.");

            LocalDataStoreSlot slot = Thread.GetNamedDataSlot(slotName);
            // SetData writes to the calling thread, so the value is visible only there, whatever
            // thread instance was passed.
            Thread.SetData(slot, obj);
        }
    }
}
