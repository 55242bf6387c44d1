using System.IO;
using System.Text;

namespace XAct
{
    /// <summary>
    /// Extensions to Byte[].
    /// </summary>
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Returns the <see cref="byte[]"/> as 
        /// a string.
        /// </summary>
        /// <param name="bytesArray">The bytes array.</param>
        /// <returns></returns>
        public static string ByteArrayToString(this byte[] bytesArray)
        {
            // A null array yields an empty string rather than throwing, so callers cannot tell
            // null from an empty array.
            if (bytesArray != null)
            {
                // ASCII decoding maps every byte above 127 to '?', so non-ASCII content does not
                // round-trip.
                ASCIIEncoding encoding = new ASCIIEncoding();
                return encoding.GetString(bytesArray);

                //"UTF8Encoding.GetString performs lossy conversion, meaning you will permanently lose some data that is not in the known character set."
                //So I switched to the ASCII charset, which only contains 127 characters, but, hey, I'm memorializing a password, not the Chinese Tweetstream.
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the data stored in a <see cref="byte"/> array into a <see cref="Stream"/>.
        /// </summary>
        /// <param name="bytesArray">The bytes array.</param>
        /// <returns></returns>
        public static Stream ToStream(this byte[] bytesArray)
        {
            // The stream wraps the same array without copying, so later writes to the array show
            // through the stream; a null array throws ArgumentNullException.
            return new MemoryStream(bytesArray);
        }

        


    }
}
