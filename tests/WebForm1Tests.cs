/*
 * Checks, against a running web host, that the SOAP proxy returns the service's greeting and that
 * WebForm1 renders it in a size-six font tag.
 */
using System.Net;
using Xunit;

namespace Tests
{
    // Through the ASP.NET host that scripts/start-web.sh starts on port 80.
    public class WebForm1Tests
    {
        [Fact]
        public void TheProxysSoapCallToTheServiceAnswersHelloWorld()
        {
            Assert.Equal("Hello World", new localhost.WebService1.TWebService1().HelloWorld());
        }

        [Fact]
        public void WebForm1WritesTheServicesAnswerInASizeSixFont()
        {
            // DownloadString compares the whole response body, so any extra markup or whitespace
            // fails the test.
            using (WebClient client = new WebClient())
                Assert.Equal("<font size=6>Hello World</font>", client.DownloadString("http://localhost/WebForm1/WebForm1.aspx"));
        }
    }
}
