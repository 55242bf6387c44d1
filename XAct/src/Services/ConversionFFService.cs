/*
 * Gives a generic conversion by calling the non-generic Convert(source, Type) and casting what it
 * returns.
 */
using System;
using XAct.Services;

namespace XAct.Services
{
    [DefaultBindingImplementation(typeof(IConversionService))]
    public partial class ConversionFFService : IConversionService
    {
        public TTarget Convert<TTarget>(object source)
        {
            // The cast fails at runtime if the returned object is not a TTarget.
            return (TTarget)this.Convert(source, typeof(TTarget));
        }
    }
}
