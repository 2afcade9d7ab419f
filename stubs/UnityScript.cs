// Stand-in for UnityScript's runtime library (UnityScript.Lang), which no package serves: the
// Array that Single.shufflearray takes.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> glist = new List<object>();

		public int length { get { return glist.Count; } }

		public object this[int index] { get { return glist[index]; } set { glist[index] = value; } }

		public void Push(object value) { glist.Add(value); }

		public object Pop()
		{
			object value = glist[glist.Count - 1];
			glist.RemoveAt(glist.Count - 1);
			return value;
		}
	}
}
