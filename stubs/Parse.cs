// Stand-in for the Parse backend client: an object of a class with key/value fields; SaveAsync
// keeps it and prints "parse: saved <class> key=value …".
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		public string ClassName { get; }

		public ParseObject(string className) { ClassName = className; }

		public object this[string key]
		{
			get => fields[key];
			set => fields[key] = value;
		}

		public Task SaveAsync()
		{
			System.Console.WriteLine("parse: saved " + ClassName + string.Concat(fields.Select(f => " " + f.Key + "=" + f.Value)));
			return Task.CompletedTask;
		}
	}
}
