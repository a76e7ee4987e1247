// Stand-in for the UniWebView plug-in's UniWebViewMessage: a "uniwebview://path?key=value" call
// from a page, split into its path and arguments.
using System.Collections.Generic;

public class UniWebViewMessage
{
	public string path;
	public Dictionary<string, string> args = new Dictionary<string, string>();
}
