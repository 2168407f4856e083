/*
 * Sends one UTF-8 text line to a named-pipe server on the local machine, then disposes the writer
 * and the pipe.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;

namespace CADViewer.Pay.Helper;

public class PipeHelper
{
    public static async Task SendToService(string message, string pipeName= "CadAssociation")
    {
        try
        {
            using var client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
            // No timeout is passed, so this waits until a server with that pipe name accepts the
            // connection.
            await client.ConnectAsync();

            // 创建写入流
            using var writer = new StreamWriter(client, Encoding.UTF8)
            {
                AutoFlush = true // 确保消息立即发送
            };

            // 发送消息
            await writer.WriteLineAsync(message);
        }
        catch (Exception e)
        {
            // The error is written to the console and then rethrown to the caller.
            Console.WriteLine(e);
            throw;
        }
    }

}
