using System.Diagnostics.CodeAnalysis;
using System.IO;

using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;

namespace EasyDirect.UI.PH.Helpers
{
    /// <summary>
    /// Class that holds methods that extends the System.IO.Stream class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class StreamExtensions
    {
        private const int BufferSize = 2048;

        /// <summary>
        /// Method that converts a <see cref="Stream"/> to another <see cref="Stream"/>.
        /// </summary>
        /// <param name="input"><see cref="Stream"/></param>
        /// <param name="output"><see cref="Stream"/></param>
        public static void ConvertToStream(this Stream input, Stream output)
        {
            // Only the input is checked. A null output fails on the first Write.
            ContractChecks.Requires<EasyDirectException>(input != null, "input is null");

            byte[] buffer = new byte[BufferSize];
            int length = 0;

            // Read returns 0 only at end of stream, which ends the loop. Each chunk holds at most
            // 2048 bytes.
            while ((length = input.Read(buffer, 0, BufferSize)) > 0)
            {
                output.Write(buffer, 0, length);
            }
        }
    }
}
