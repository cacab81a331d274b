// The host's part: registers the scenes, loads the one given (build index, default 0), runs its first frame, then
// reads one command a line from standard input until "quit" or the end of input (see the README for the commands).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

static class Program
{
	static void Main(string[] args)
	{
		// Sets the culture to invariant so int.Parse, bool.Parse and the vectors printed by Show
		// behave the same under any machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		// Parsed outside the loop's error handling, so a non-numeric build index ends the program.
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		Engine.Frame();
		// ReadLine returns null at the end of input, which ends the loop like "quit".
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
		{
			line = line.Trim();
			// Drops empty entries so repeated spaces give no empty words; the raw line is kept
			// because After reads values from it.
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// A failing command prints an error and reading goes on; IndexOutOfRange means a word
			// was missing, as in "wait" alone, and reflection's wrapping exception is unwrapped.
			try { Run(line, w); }
			catch (IndexOutOfRangeException) { Console.WriteLine("error: " + w[0] + ": missing argument"); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
	}

	static void Run(string line, string[] w)
	{
		int i;
		GameObject go;
		switch (w[0])
		{
			case "wait": Engine.Wait(F(w[1])); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "touch": Input.SetTouch(int.Parse(w[1]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true), new Vector2(F(w[3]), F(w[4]))); break;
			case "call":
				// Tries the longest name first: "call Enemy1 Hit 5" tries "Enemy1 Hit", then
				// "Enemy1", giving i=2, so w[2] is the method and "5" its argument.
				go = Named(w, 1, 1, out i);
				string arg = i + 1 < w.Length ? After(line, i + 1) : null;
				// The first method with that name and 0 or 1 parameters, of any visibility, only
				// supplies the parameter type; SendMessage then calls by name.
				var m = go.GetComponents<MonoBehaviour>()
					.SelectMany(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					.FirstOrDefault(x => x.Name == w[i] && x.GetParameters().Length == (arg == null ? 0 : 1));
				if (m == null) throw new Exception(go.name + " has no method " + w[i] + (arg == null ? "()" : "(arg)"));
				if (!go.activeInHierarchy) throw new Exception(go.name + " is inactive");
				if (arg == null) go.SendMessage(w[i]);
				else go.SendMessage(w[i], Value(m.GetParameters()[0].ParameterType, arg));
				break;
			case "set":
				// Keeps two words after the name, the member and the value's first; After returns
				// the value with its spaces.
				go = Named(w, 1, 2, out i);
				Set(go, w[i], After(line, i + 1));
				break;
			case "pointer":
				go = Named(w, 2, 1, out i);
				var data = new PointerEventData { pointerId = int.Parse(w[i]) };
				// Each component implementing the matching handler gets the same data; any verb
				// but down or up does nothing and reports nothing.
				foreach (var b in go.GetComponents<MonoBehaviour>())
					if (w[1] == "down" && b is IPointerDownHandler d) d.OnPointerDown(data);
					else if (w[1] == "up" && b is IPointerUpHandler u) u.OnPointerUp(data);
				break;
			case "show":
				go = Named(w, 1, 0, out i);
				Show(go);
				break;
			default: Console.WriteLine("error: unknown command " + w[0] + " (wait, call, set, key, touch, pointer, show, quit)"); break;
		}
	}

	// The object named by the words from w[from] on (names may hold spaces: "Main Camera"), leaving `keep` words after it.
	static GameObject Named(string[] w, int from, int keep, out int next)
	{
		// Shrinks the candidate by one trailing word each pass and never below one word; with too
		// few words the loop does not run and the error is thrown.
		for (next = w.Length - keep; next > from; next--)
		{
			var go = Engine.FindAny(string.Join(" ", w, from, next - from));
			if (go != null) return go;
		}
		throw new Exception("no object named " + (from < w.Length ? string.Join(" ", w.Skip(from).Take(Math.Max(1, w.Length - from - keep))) : "(none given)"));
	}

	// The text of the line after its first k words.
	static string After(string line, int k)
	{
		int i = 0;
		for (int n = 0; n < k; n++)
		{
			while (i < line.Length && line[i] == ' ') i++;
			while (i < line.Length && line[i] != ' ') i++;
		}
		return line.Substring(i).TrimStart(' ');
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Value(Type t, string s)
	{
		if (t == typeof(string)) return s;
		if (t == typeof(bool)) return bool.Parse(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Quaternion))
		{
			// Pads missing parts with zeros: "5" gives (5,0,0); a Quaternion reads Euler degrees.
			var p = s.Split(',').Select(F).Concat(new[] { 0f, 0f }).ToArray();
			return t == typeof(Vector2) ? new Vector2(p[0], p[1]) : t == typeof(Vector3) ? new Vector3(p[0], p[1], p[2]) : (object)Quaternion.Euler(p[0], p[1], p[2]);
		}
		if (typeof(Object).IsAssignableFrom(t))
		{
			var go = Engine.FindAny(s);
			if (go == null) throw new Exception("no object named " + s);
			return t == typeof(GameObject) ? go : (object)go.GetComponent(t);
		}
		// "3" gives int 3, "0.5" gives 0.5f.
		if (t == typeof(object)) return int.TryParse(s, out int n) ? n : (object)F(s);
		// Goes through float, so "2.7" into an int gives 3, as Convert rounds.
		return Convert.ChangeType(F(s), t, CultureInfo.InvariantCulture);
	}

	// MEMBER: "active", "position" (the transform's), a member of the transform or of a component, or "Type.member".
	static void Set(GameObject go, string member, string value)
	{
		if (member == "active") { go.SetActive(bool.Parse(value)); return; }
		string type = member.Contains('.') ? member.Split('.')[0] : null;
		member = member.Split('.').Last();
		// A bare "position" goes to the transform directly, so a component with its own public
		// position field, like Position, is not set instead.
		foreach (var c in member == "position" && type == null ? new Component[] { go.transform } : go.GetComponents<Component>())
		{
			if (type != null && c.GetType().Name != type) continue;
			var f = c.GetType().GetField(member);
			var p = f == null ? c.GetType().GetProperty(member) : null;
			if (f != null) { f.SetValue(c, Value(f.FieldType, value)); return; }
			// The first component with a writable public field or property of that name is set;
			// read-only properties are passed over.
			if (p != null && p.CanWrite) { p.SetValue(c, Value(p.PropertyType, value)); return; }
		}
		throw new Exception(go.name + " has no member " + (type != null ? type + "." : "") + member);
	}

	static void Show(GameObject go)
	{
		var t = go.transform;
		Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "inactive parent" : "inactive") + ", tag " + go.tag
			+ ", position " + t.position + ", rotation " + t.eulerAngles + (t.parent != null ? ", parent " + t.parent.name : "")
			+ (t.childCount > 0 ? ", children " + string.Join(", ", t.Cast<Transform>().Select(x => x.name)) : ""));
		var skip = new[] { typeof(Object), typeof(Component), typeof(MonoBehaviour) };
		foreach (var c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			var parts = new List<string>();
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				if (!skip.Contains(f.DeclaringType)) parts.Add((f.IsStatic ? "static " : "") + f.Name + "=" + Fmt(f.GetValue(c)));
			foreach (var p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (!skip.Contains(p.DeclaringType) && p.CanRead && p.GetIndexParameters().Length == 0)
					try { parts.Add(p.Name + "=" + Fmt(p.GetValue(c))); } catch (Exception) { }
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", parts));
		}
	}

	static string Fmt(object v)
	{
		// Checked first because a destroyed Unity object equals null through Unity's == while the
		// reference isn't null; components other than transforms print as name(Type).
		if (v is Object o) return o == null ? "null" : o is Component && !(o is Transform) ? o.name + "(" + o.GetType().Name + ")" : o.name;
		if (v == null) return "null";
		if (v is string s) return "\"" + s + "\"";
		// At most three decimals: 0.12345f prints "0.123".
		if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
		// Before IEnumerable, so dictionaries print key=value pairs.
		if (v is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + Fmt(d[k]))) + "}";
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Fmt)) + "]";
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
