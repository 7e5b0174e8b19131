using System.Collections.Generic;
using System.IO;

// Reads a work file of key=value lines; [sections], ; and # comments and blank lines are passed over.
public class IniManager
{
	Dictionary<string, string> values = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

	public bool Load(string name)
	{
		// Cleared before the existence check, so a failed load leaves no keys from an earlier
		// file.
		values.Clear();
		if(!File.Exists(name))
			return false;

		foreach(string raw in File.ReadAllLines(name))
		{
			string line = raw.Trim();
			if(line.Length == 0 || line[0] == ';' || line[0] == '#' || line[0] == '[')
				continue;

			int eq = line.IndexOf('=');
			// Skips lines with no '=' and lines whose key would be empty; a repeated key keeps the
			// last value read.
			if(eq <= 0)
				continue;

			values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
		return true;
	}

	// null when the key is missing
	public string Get(string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : null;
	}
}
