using System;
using System.IO;

namespace XAct {
    //https://msdn.microsoft.com/en-us/library/system.io.searchoption(v=vs.110).aspx
    /// <summary>
    /// Extensions to the <see cref="HierarchicalOperationOption"/>
    /// </summary>
    public static class HierarchicalOperationOptionExtensions {

        /// <summary>
        /// Maps XAct.HierarchicalOperationOption to the .net
        /// System.IO.SearchOption.
        /// </summary>
        /// <param name="hierarchicalOperationOption">The hierarchical operation option.</param>
        /// <returns></returns>
        public static SearchOption MapTo(this HierarchicalOperationOption hierarchicalOperationOption) {
            switch (hierarchicalOperationOption) {
                case HierarchicalOperationOption.TopDirectoryOnly:
                    return SearchOption.TopDirectoryOnly;
                case HierarchicalOperationOption.DeepTraversal:
                    // DeepTraversal maps to AllDirectories, so a search recurses into every
                    // subdirectory.
                    return SearchOption.AllDirectories;
                default:
                    // Unlike the other MapTo extensions, an unmapped value here throws
                    // ArgumentOutOfRangeException, not IndexOutOfRangeException.
                    throw new ArgumentOutOfRangeException();
            }
        }


    }
}
