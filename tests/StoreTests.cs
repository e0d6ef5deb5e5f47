/*
 * Drives the store's registration and login pages over HTTP, with one cookie jar per test instance
 * so a session carries across requests. Post fetches a page, copies its hidden double-underscore
 * fields, appends the test's name/value pairs, and posts back to the same page. A 302 reply comes
 * back as an arrow plus its Location, and anything else comes back as the page text. Register and
 * LogIn fill in the field names those pages use. The constructor reseeds Customers before every
 * test, because xUnit builds a new instance for each test.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // Through the ASP.NET host and the SQL Server stand-in: posts each page's form with its view state, as a browser does.
    public class StoreTests
    {
        /// <summary>
        /// Every Send from this instance shares this jar, so the session cookie set by a login goes
        /// out with later requests.
        /// </summary>
        readonly CookieContainer cookies = new CookieContainer();

        public StoreTests()
        {
            // 李四's password, secret, as Regist stores it: a salt, then its PBKDF2-SHA256 hash.
            Db.Exec("store", "DELETE FROM Customers", "INSERT INTO Customers (FullName, EmailAddress, Password) VALUES ('李四', 'l@example.com', 'RQuHqrp2oyvLQHM1Ar8Jgm6JqgCHXlNbN6bmyHYrDD4SyhJZSeNFynaXTbMbkbKe')");
        }

        HttpWebResponse Send(string page, string form)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://localhost/store/" + page);
            request.CookieContainer = cookies;
            // A 302 therefore reaches Post unchanged, so tests can assert where each page sends
            // the browser.
            request.AllowAutoRedirect = false;
            // A null form means a plain GET; otherwise the form is sent as URL-encoded UTF-8.
            if (form != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(form);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            return (HttpWebResponse)request.GetResponse();
        }

        static string Body(HttpWebResponse response)
        {
            // The response is disposed once read, so Send results passed here need no other
            // cleanup.
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        // Gets the page, then posts its form with the given fields: the redirect's target, or the page's text.
        string Post(string page, params string[] fields)
        {
            string form = "";
            // This only matches inputs written with name, id and value in that order under a
            // double-underscore name, such as __VIEWSTATE; each value is percent-escaped before it
            // is sent again.
            foreach (Match hidden in Regex.Matches(Body(Send(page, null)), "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form += hidden.Groups[1].Value + "=" + Uri.EscapeDataString(hidden.Groups[2].Value) + "&";
            // The fields alternate name and value, so an odd count makes fields[i + 1] throw
            // IndexOutOfRangeException on the last name.
            for (int i = 0; i < fields.Length; i += 2)
                form += fields[i] + "=" + Uri.EscapeDataString(fields[i + 1]) + "&";
            HttpWebResponse response = Send(page, form);
            // A Found (302) reply yields, for example, "-> /store/Default.aspx", and the tests
            // compare that string exactly.
            if (response.StatusCode == HttpStatusCode.Found)
                using (response)
                    return "-> " + response.Headers["Location"];
            return Body(response);
        }

        string Register(string name, string email, string password, string check)
        {
            return Post("Regist.aspx", "Name", name, "Email", email, "PassWord", password, "CkPwd", check, "Button1", "注册");
        }

        string LogIn(string name, string password)
        {
            return Post("LoginPage.aspx", "txtAdmin", name, "txtPassword", password, "Button2", "登录");
        }

        [Fact]
        public void RegisteringWritesTheCustomerAndGoesToTheLoginPage()
        {
            Assert.Equal("-> /store/LoginPage.aspx", Register("张三", "z@example.com", "pw1", "pw1"));
            // Password<>'pw1' checks that the stored password is not the plain text.
            Assert.Equal(new[] { "z@example.com" }, Db.Column("store", "SELECT EmailAddress FROM Customers WHERE FullName='张三' AND Password<>'pw1'"));
            Assert.Equal("-> /store/Default.aspx", LogIn("张三", "pw1"));
            Assert.Equal("-> /store/Default.aspx", Post("Regist.aspx", "Button2", "返回"));
        }

        [Fact]
        public void LoggingInGoesToDefaultWithTheCustomerInTheSession()
        {
            Assert.Equal("-> /store/Default.aspx", LogIn("李四", "secret"));
            // This GET carries the session cookie from the login above.
            Assert.Contains("网上商店", Body(Send("Default.aspx", null)));
            Assert.Equal("-> /store/Regist.aspx", Post("LoginPage.aspx", "Button1", "注册"));
        }

        [Fact]
        public void EachMistakeShowsItsMessage()
        {
            Assert.StartsWith("姓名不能为空!", Register("", "e", "p", "p"));
            Assert.StartsWith("电邮不能为空!", Register("n", "", "p", "p"));
            Assert.StartsWith("密码不能为空!", Register("n", "e", "", ""));
            Assert.StartsWith("密码不一致!", Register("n", "e", "p", "q"));
            Assert.StartsWith("用户名为空!", LogIn("", "p"));
            Assert.StartsWith("密码为空!", LogIn("李四", ""));
            Assert.StartsWith("没用这个用户", LogIn("王五", "p"));
            // An unknown name and a wrong password each give their own message.
            Assert.StartsWith("密码有错", LogIn("李四", "wrong"));
            // None of the failed registrations added a row, so the seeded customer is still the
            // only one.
            Assert.Equal(new[] { "李四" }, Db.Column("store", "SELECT FullName FROM Customers"));
        }
    }
}
