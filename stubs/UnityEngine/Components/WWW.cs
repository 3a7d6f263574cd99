// Stand-in for UnityEngine.WWW: there is no network here, so a request is done at once with a "cannot resolve host" error.
namespace UnityEngine
{
	public class WWW
	{
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; }

		public WWW(string url)
		{
			isDone = true;
			text = "";
			error = "Cannot resolve destination host: " + url + " (no network in this stand-in)";
		}
	}
}
