using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs an input script through the example, as a fresh program in its own AppDomain and folder
public class Session : MarshalByRefObject
{
	/// <summary>
	/// The folder outlives each Run, so prefs and the csv carry over from one run to the next.
	/// </summary>
	public string Dir = Path.Combine(Path.GetTempPath(), "session-" + Guid.NewGuid().ToString("N"));
	public string Output;

	public Session() { Directory.CreateDirectory(Dir); }

	string RunHere(string dir, string script)
	{
		Directory.SetCurrentDirectory(dir);
		StringWriter output = new StringWriter();
		UnityEngine.Debug.output = output;
		Program.Run(new StringReader(script));
		return output.ToString();
	}

	public Session Run(string script)
	{
		// A fresh domain for each run restarts every static; unloading it in finally also happens
		// when the run throws.
		AppDomain domain = AppDomain.CreateDomain("session", null, AppDomain.CurrentDomain.SetupInformation);
		try
		{
			// The proxy runs RunHere inside the new domain and hands back only the output string.
			Session inner = (Session)domain.CreateInstanceAndUnwrap(typeof(Session).Assembly.FullName, typeof(Session).FullName);
			Output = inner.RunHere(Dir, script);
		}
		finally { AppDomain.Unload(domain); }
		return this;
	}

	public string[] Csv
	{
		get
		{
			// A session may hold at most one csv; SingleOrDefault throws on two.
			string f = Directory.GetFiles(Dir, "*.csv").SingleOrDefault();
			return f == null ? new string[0] : File.ReadAllLines(f);
		}
	}

	// Menu scripts: the card at that many turns to the right, picked with Enter
	public static string Pick(int turns)
	{
		string s = "";
		// The 105 waits let each card turn finish before the next key.
		for (int i = 0; i < turns; i++) s += "key RightArrow\nwait 105\n";
		return s + "key Return\nwait 1\n";
	}

	// Both Hydra hands do the start action, then rest apart
	public const string Start = "hydra left -400 100 400 BUMPER\nhydra right 400 100 400 BUMPER\nwait 1\nhydra left -400 100 400\nhydra right 400 100 400\nwait 1\n";
}
