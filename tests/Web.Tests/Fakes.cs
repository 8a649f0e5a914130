/*
 * Stands in for the ASP.NET request pipeline so controllers can run without a web server.
 * FakeContext hands out one request, one session and one server object, and tests fill in their
 * public fields directly. Form lookups, uploaded files, session values and path mapping all read
 * from those in-memory fields. Uploaded bytes reach the disk only when a controller calls SaveAs.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;

namespace Web.Tests
{
    /// <summary>A request as a browser sends it: form and query values, uploaded files, the session and the site root.</summary>
    class FakeContext : HttpContextBase
    {
        /// <summary>
        /// Public fields let a test set form values, files, the session and the root before calling
        /// a controller, and read them back afterwards. The overrides below return these same
        /// objects on every access.
        /// </summary>
        public FakeRequest Req = new FakeRequest();
        public FakeSession Sess = new FakeSession();
        public FakeServer Srv = new FakeServer();
        public override HttpRequestBase Request => Req;
        public override HttpSessionStateBase Session => Sess;
        public override HttpServerUtilityBase Server => Srv;
    }

    class FakeRequest : HttpRequestBase
    {
        public NameValueCollection Values = new NameValueCollection();
        public FakeFiles FileList = new FakeFiles();
        /// <summary>
        /// Reads only Values, so a key that was never set gives null, as NameValueCollection does.
        /// </summary>
        public override string this[string key] => Values[key];
        public override HttpFileCollectionBase Files => FileList;
    }

    class FakeFiles : HttpFileCollectionBase
    {
        public List<HttpPostedFileBase> List = new List<HttpPostedFileBase>();
        public override int Count => List.Count;
        /// <summary>
        /// Only Count and the position indexer are provided, so a controller walks the files by
        /// index, in the order the test added them.
        /// </summary>
        public override HttpPostedFileBase this[int index] => List[index];
    }

    class FakeFile : HttpPostedFileBase
    {
        readonly string strName;
        readonly byte[] bytData;
        public FakeFile(string name, byte[] data) { strName = name; bytData = data; }
        public override string FileName => strName;
        /// <summary>
        /// Writes the bytes given to the constructor to whatever path the controller chose, so the
        /// test can read the file back.
        /// </summary>
        public override void SaveAs(string filename) => File.WriteAllBytes(filename, bytData);
    }

    class FakeSession : HttpSessionStateBase
    {
        readonly Dictionary<string, object> dicValues = new Dictionary<string, object>();
        public bool blnAbandoned;
        public override object this[string name]
        {
            // A name that was never set yields null instead of throwing, which lets tests check
            // for an absent key.
            get => dicValues.TryGetValue(name, out var v) ? v : null;
            set => dicValues[name] = value;
        }
        /// <summary>
        /// Clears the values as well as raising the flag, so any session read after logout gives
        /// null.
        /// </summary>
        public override void Abandon() { blnAbandoned = true; dicValues.Clear(); }
    }

    /// <summary>Maps "~/..." under Root as the site does; any other spelling lands elsewhere.</summary>
    class FakeServer : HttpServerUtilityBase
    {
        public string Root;
        /// <summary>
        /// Drops the first two characters and joins the rest to Root. With Root "/tmp/x",
        /// "~/Files/a.png" becomes "/tmp/x/Files/a.png". A path shorter than two characters throws.
        /// </summary>
        public override string MapPath(string path) => Path.Combine(Root, path.Substring(2));
    }
}
