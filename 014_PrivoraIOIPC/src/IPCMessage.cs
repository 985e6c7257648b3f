using System;
using System.Linq;
using System.Text;

using NetMQ;

namespace Privora.IO.IPC
{
    public class IPCMessage
    {
        public Commands Command { get; set; }

        //the string in which to encode different things
        public string Text { get; set; }

        //binary data that needs to be packed
        public byte[] Payload { get; set; }
        public int PayloadSize { get; set; }

        public NetMQFrame MQTextFrame 
        {
            get 
            {
                //empty message -- forward compatability
                if (Text == null)
                {
                    // Null still yields a frame so three always arrive.
                    return new NetMQFrame(String.Empty);
                }

                // NetMQ's own default is ASCII, which turns sheet or column names such as "Fare £"
                // into '?'; both ends read the frame as UTF-8.
                return new NetMQFrame(Text, Encoding.UTF8);
            }
        }

        public NetMQFrame MQPayloadFrame 
        {
            get 
            {
                //empty message - forward compatibility
                if (Payload == null)
                {
                    return new NetMQFrame(new byte[] {});
                }

                // Only the first PayloadSize bytes go into the frame, so set it together with
                // Payload and within its length.
                return new NetMQFrame(Payload, PayloadSize); 
            }
        }

        public IPCMessage()
        {
        }

        public IPCMessage(NetMQMessage msg)
        {
            // Frames are read by position in the order ConvertToNetMQMessage appends them:
            // command, text, payload.
            this.Command = (Commands)msg[0].ConvertToInt32();
            this.Text = msg[1].ConvertToString(Encoding.UTF8);
            this.Payload = msg[2].ToByteArray(false);
            this.PayloadSize = this.Payload.Length;
        }

        public NetMQMessage ConvertToNetMQMessage()
        {
            NetMQMessage msg = new NetMQMessage(4);

            msg.Append((Int32)Command);
            msg.Append(MQTextFrame);
            msg.Append(MQPayloadFrame);

            return msg;
        }

        public static IPCMessage Parse(NetMQMessage mqmsg)
        {
            IPCMessage msg = new IPCMessage(mqmsg);
            return msg;
        }
    }

    /// <summary>
    /// Each command travels as its Int32 value, so reordering or inserting members changes its
    /// meaning for peers. The client (ProxyOLEDDataReader) and the server (OLEDBProxy) name the
    /// same values differently, so their names are aliases of the values below.
    /// </summary>
    public enum Commands
    {        
        Hello,
        Query,
        Scalar,
        Tables,
        Columns,
        Data,
        Exception,
        GoodBye,

        None = Hello,
        ExecuteQuery = Query,
        ExecuteScalar = Scalar,
        GetScalarValue = Scalar,
        GetDataHolderName = Tables,
        GetDataHoldersNames = Tables,
        GetColumnsNames = Columns,
        SendFile = Data,
        QueryResult = Data,
        Error = Exception,
        ServerError = Exception,
        Done = GoodBye
    }

}
