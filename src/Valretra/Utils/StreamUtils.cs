/*
 * Counts the lines in a stream without keeping any text. The first CR or LF seen fixes the line
 * ending, and afterwards only that character is counted, so CRLF files count each line once. A
 * last line without a newline adds one more. A seekable stream has its position restored.
 */
using System.IO;
using System.Text;

namespace Valretra.Utils
{
    public static class StreamUtils
    {
        private const char CR = '\r';
        private const char LF = '\n';
        private const char NULL = (char)0;

        /// <summary>
        /// For example, "a\r\nb\r\n" counts two CRs and gives 2, "a\nb" counts one LF plus the
        /// trailing b and gives 2, and an empty stream gives 0.
        /// </summary>
        public static long CountLines(this Stream stream, Encoding encoding = null)
        {
            bool resetPosition = stream.CanSeek;
            long startPosition = 0;
            if (resetPosition)
            {
                startPosition = stream.Position;
            }
            long lineCount = 0;
            byte[] byteBuffer = new byte[1024 * 1024];
            // NULL marks that no line ending has been detected yet.
            char detectedEOL = NULL;
            char currentChar = NULL;
            // Null, ASCII and UTF-8 scan the raw bytes. CR and LF bytes never occur inside UTF-8
            // multibyte sequences, so matching bytes counts the same as decoding.
            if (encoding == null || encoding.Equals(Encoding.ASCII) || encoding.Equals(Encoding.UTF8))
            {
                int bytesRead;
                while ((bytesRead = stream.Read(byteBuffer, 0, byteBuffer.Length)) > 0)
                {
                    for (int i = 0; i < bytesRead; i++)
                    {
                        currentChar = (char)byteBuffer[i];

                        if (detectedEOL != NULL)
                        {
                            if (currentChar == detectedEOL)
                            {
                                lineCount++;
                            }
                        }
                        else if (currentChar == LF || currentChar == CR)
                        {
                            detectedEOL = currentChar;
                            lineCount++;
                        }
                    }
                }
            }
            else
            {
                int bytesRead;
                // GetMaxCharCount sizes the buffer for the most characters that one full read can
                // decode to.
                char[] charBuffer = new char[encoding.GetMaxCharCount(byteBuffer.Length)];
                // One decoder for the whole stream carries a character split between two reads.
                Decoder decoder = encoding.GetDecoder();

                while ((bytesRead = stream.Read(byteBuffer, 0, byteBuffer.Length)) > 0)
                {
                    int charsRead = decoder.GetChars(byteBuffer, 0, bytesRead, charBuffer, 0);
                    for (int i = 0; i < charsRead; i++)
                    {
                        currentChar = charBuffer[i];

                        if (detectedEOL != NULL)
                        {
                            if (currentChar == detectedEOL)
                            {
                                lineCount++;
                            }
                        }
                        else if (currentChar == LF || currentChar == CR)
                        {
                            detectedEOL = currentChar;
                            lineCount++;
                        }
                    }
                }
            }

            // At this point currentChar holds the last character of the stream.
            if (currentChar != LF && currentChar != CR && currentChar != NULL)
            {
                lineCount++;
            }
            if (resetPosition)
            {
                stream.Position = startPosition;
            }
            return lineCount;
        }
    }
}
