// Общая часть заглушек камеры и банка: принимает HTTP-запросы по адресу и отвечает текстом в UTF-8.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace FillingColumn.Stubs
{
    public static class HttpStandIn
    {
        /// <summary>
        /// Отвечает на каждый запрос по адресу тем, что вернёт answer по телу запроса; null — ответ 404
        /// </summary>
        public static async Task RunAsync(string address, Func<string, string> answer)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string text = answer(request);
                if (text == null)
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    byte[] body = Encoding.UTF8.GetBytes(text);
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }
    }
}
