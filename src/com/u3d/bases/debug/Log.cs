/*
 * Static logging facade with numeric level constants and a level list; its output methods have
 * empty bodies, so calling them produces no output.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace com.u3d.bases.debug {
public class Log  {
	
	
	public const int DEBUG = 1;
	
	public const int INFO = 2;
	
	public const int WARIN = 3;
	
	public const int ERROR = 4;

    public const int ALL = 5;
    public const int CLOSE = 6;
    
    /// <summary>
    /// addLevel stores only positive values and keeps duplicates, and ClearLog empties the list.
    /// </summary>
    private static IList<int> levelList = new List<int>();
	
	public static bool printWay { get; set; }

	public static void addLevel(int level) {
		if(level > 0) {
			
		    levelList.Add(level);
		}
	}
	
	public static void ClearLog ()
	{
		levelList.Clear();
	}
	
	static  public void addLevel(string format) {
    }
	
	private static void debug(string name, string log) {
	}
	
    /// <summary>
    /// ConditionalAttribute removes calls to this method at compile time unless the DEBUG1 symbol
    /// is defined; the same holds for info and warin, while error has no attribute, so calls to it
    /// remain.
    /// </summary>
    [System.Diagnostics.ConditionalAttribute("DEBUG1")]
	static  public void debug(object obj,  string log) {
	}
	
	private static void info(string name, string log) {
	}

    [System.Diagnostics.ConditionalAttribute("DEBUG1")]
    static public void info(object obj, string log)
    {
	}
	
	private static void warin(string name, string log) {
	}

    [System.Diagnostics.ConditionalAttribute("DEBUG1")]
    static public void warin(object obj, string log)
    {
	}
	
	private static void error(string name, string log) {
	}
	
	static  public void error(object obj,  string log) {
	}

	static private void format(string name,  string level,  string log) {
	}
}//class Log
}
