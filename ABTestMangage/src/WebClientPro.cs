/*
 * WebClient whose Timeout, in milliseconds, is applied as both the response timeout and the stream
 * read/write timeout of every request it builds.
 */
using System;
using System.Net;

namespace ABTestMangage
{
	public class WebClientPro : WebClient
    {
        public int Timeout
        {
            get; set;
        }

        public WebClientPro(int timeout = 5000)
		{
            Timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);

            // The cast assumes an http or https address.
            var httpweb = (HttpWebRequest)result;
            httpweb.Timeout = this.Timeout;
            httpweb.ReadWriteTimeout = Timeout;

            return result;
        }
    }
}
