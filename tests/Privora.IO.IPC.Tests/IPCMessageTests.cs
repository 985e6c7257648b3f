using System;
using NetMQ;
using NetMQ.Sockets;
using Xunit;

namespace Privora.IO.IPC.Tests
{
    public class IPCMessageTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Client and proxy as ProxyOLEDDataReader and OLEDBProxy pair them: the request socket
        /// binds a random port on 127.0.0.1 and the response socket connects to it.
        /// </summary>
        [Fact]
        public void MessagesTravelAsNetMQFramesAndParseBack()
        {
            using (var client = new RequestSocket())
            using (var proxy = new ResponseSocket())
            {
                int port = client.BindRandomPort("tcp://127.0.0.1");
                proxy.Connect("tcp://127.0.0.1:" + port);

                // Only the first PayloadSize bytes of the buffer are sent.
                var chunk = new IPCMessage { Command = Commands.QueryResult, Text = "Fare £", Payload = new byte[] { 1, 2, 3, 4, 5 }, PayloadSize = 3 };
                Assert.Equal(3, chunk.ConvertToNetMQMessage().FrameCount);
                Assert.True(client.TrySendMultipartMessage(Timeout, chunk.ConvertToNetMQMessage()));
                IPCMessage received = Receive(proxy);

                // The client's QueryResult is the value the other end calls SendFile.
                Assert.Equal(Commands.SendFile, received.Command);
                Assert.Equal("Fare £", received.Text);
                Assert.Equal(new byte[] { 1, 2, 3 }, received.Payload);

                // A parsed message handed on keeps its payload.
                Assert.True(proxy.TrySendMultipartMessage(Timeout, received.ConvertToNetMQMessage()));
                Assert.Equal(new byte[] { 1, 2, 3 }, Receive(client).Payload);
            }
        }

        [Fact]
        public void MessageWithoutTextOrPayloadStillHasThreeFrames()
        {
            NetMQMessage netMQMessage = new IPCMessage { Command = Commands.Done }.ConvertToNetMQMessage();
            IPCMessage parsed = IPCMessage.Parse(netMQMessage);

            Assert.Equal(3, netMQMessage.FrameCount);
            Assert.Equal(Commands.GoodBye, parsed.Command);
            Assert.Equal(string.Empty, parsed.Text);
            Assert.Empty(parsed.Payload);
        }

        private static IPCMessage Receive(NetMQSocket socket)
        {
            NetMQMessage message = null;
            Assert.True(socket.TryReceiveMultipartMessage(Timeout, ref message, 4));
            return IPCMessage.Parse(message);
        }
    }
}
