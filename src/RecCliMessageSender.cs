/*
 * Sends tab-separated text commands to a RecCli server on localhost over TCP and interprets the
 * replies. Each command opens a new connection, writes one newline-terminated UTF-8 line, and
 * reads the reply until the server closes the connection. getResultOrThrowException then turns an
 * "OK" or "OK:payload" reply into the payload, and any other reply into an exception. debugLogging
 * shows message boxes only when isDebug is true.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace RecCliPlugIn
{
    class RecCliMessageSender
    {
        private static RecCliMessageSender self;

        private static bool isDebug = false;

        /// <summary>
        /// Set once, when the class is first used. A missing RecCliPortNo.txt gives 52291;
        /// otherwise the file's whole text must parse as an integer.
        /// </summary>
        private static int portNo = getPortNumber();

        private RecCliMessageSender()
        {
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static RecCliMessageSender instance()
        {
            if (self != null)
            {
                return self;
            }
            else
            {
                self = new RecCliMessageSender();
                return self;
            }
        }

        private static int getPortNumber()
        {
            string fileName = "RecCliPortNo.txt";
            if (!File.Exists(fileName))
            {
                return 52291;
            }
            StreamReader reader = new StreamReader(fileName, Encoding.GetEncoding("Shift_JIS"));
            string text = reader.ReadToEnd();
            reader.Close();
            return int.Parse(text);
        }

        public static void debugLogging(string title)
        {
            debugLogging(title, null);
        }

        public static void debugLogging(string title, string message)
        {
            if (!isDebug)
            {
                return;
            }

            if (message == null)
            {
                MessageBox.Show(title);
                return;
            }

            MessageBox.Show(title + " : " + message);
        }

        /// <summary>
        /// Opens a new connection per call and closes it on both the success and the exception
        /// path. Any exception becomes the text "Exception : " plus its message instead of being
        /// thrown, so callers get it as a reply that fails the OK check.
        /// </summary>
        private string sendCommandToRecCli(string commandName, string[] sendData)
        {
            string message = "";
            TcpClient tcpClient = null;
            try
            {
               RecCliMessageSender.debugLogging("sentCommandToServer called");

                string host = "localhost";

                tcpClient = new TcpClient(host, portNo);

                RecCliMessageSender.debugLogging("connected");

                string sendMessage = getMessageSendToRecCli(commandName, sendData);

                RecCliMessageSender.debugLogging("message", sendMessage);

                byte[] sending_byte = Encoding.UTF8.GetBytes(sendMessage);

                NetworkStream ns = tcpClient.GetStream();

                ns.Write(sending_byte, 0, sending_byte.Length);

                ns.Flush();

                RecCliMessageSender.debugLogging("finish", sendMessage);

                message = getServerResponse(ns);

                RecCliMessageSender.debugLogging("result", message);

                tcpClient.Close();
            }
            catch (Exception e)
            {
                RecCliMessageSender.debugLogging(e.Message);
                message = "Exception : " + e.Message;
                if (tcpClient != null) tcpClient.Close();
            }
            return message;
        }

        /// <summary>
        /// Joins the command name and its fields with tabs and ends the line with a newline. For
        /// example, CancelReservation with fields A and B becomes "CancelReservation", tab, "A",
        /// tab, "B", newline. With no fields, only the name and the newline are sent.
        /// </summary>
        private string getMessageSendToRecCli(string commandName, string[] data)
        {
            string result = "";
            result += commandName;
            for (int i = 0; i < data.Length; i++)
            {
                result += "\t";
                result += data[i];
            }
            result += "\n";
            return result;
        }

        /// <summary>
        /// Reads until the peer closes the connection, since the reply has no delimiter; a reply
        /// that arrives in several segments is read whole.
        /// </summary>
        private string getServerResponse(NetworkStream stream)
        {
            // Bytes are collected one at a time and decoded only after the stream ends, so a
            // multi-byte UTF-8 character split across segments still decodes whole.
            ArrayList cBuffer = new ArrayList();

            int ch;
            do
            {
                ch = stream.ReadByte();
                if (ch != -1)
                {
                    cBuffer.Add((byte)ch);
                }
            } while (ch != -1);

            RecCliMessageSender.debugLogging("get byte data");

            byte[] aBuffer = new byte[cBuffer.Count];
            for (int i = 0; i < cBuffer.Count; i++)
            {
                aBuffer[i] = (byte)cBuffer[i];
            }

            return Encoding.UTF8.GetString(aBuffer, 0, aBuffer.Length);
        }

        /// <summary>
        /// A fixed error text is passed because any failure is caught here and replaced by
        /// defaultValue.
        /// </summary>
        public string getResultOrDefaultValue(string result, string defaultValue)
        {
            try
            {
                return getResultOrThrowException(result, "dummy");
            }
            catch (Exception e)
            {
                RecCliMessageSender.debugLogging(e.ToString());
                return defaultValue;
            }
        }

        /// <summary>
        /// "OK" yields an empty string and "OK:abc" yields "abc". Anything else, including an
        /// "Exception : " text from a failed connection, throws with errorMessage followed by the
        /// reply on a new line.
        /// </summary>
        public string getResultOrThrowException(string result, string errorMessage)
        {
            if (result == "OK")
            {
                return "";
            }
            string match = "OK:";
            if (result.StartsWith(match) == false)
            {
                throw new Exception(errorMessage + "\n" + result);
            }
            return result.Substring(match.Length, result.Length - match.Length);
        }

        internal string sendCommand(string commandName, string[] sendData, string errorMessage)
        {
            string result = "";
            try
            {
                result = this.sendCommandToRecCli(commandName, sendData);
            }
            catch (Exception e)
            {
                result = e.Message;
            }
            // The constructor is private, so the instance returned here is the same object as
            // this.
            return RecCliMessageSender.instance().getResultOrThrowException(result, errorMessage);
        }
    }
}
