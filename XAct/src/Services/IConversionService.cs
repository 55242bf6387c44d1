namespace XAct.Services
{
    using System;

    /// <summary>
    /// Contract for a service that converts values from one type to another.
    /// </summary>
    public interface IConversionService
    {
        /// <summary>
        /// Converts the source to <typeparamref name="TTarget"/>.
        /// </summary>
        TTarget Convert<TTarget>(object source);

        /// <summary>
        /// Converts the source to the target type.
        /// </summary>
        object Convert(object source, Type targetType);
    }
}
