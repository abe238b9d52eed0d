using System;using System.Diagnostics;
class P{static void Main(){ foreach(var q in Process.GetProcesses()) if(q.ProcessName.StartsWith("Easy")||q.ProcessName.StartsWith("sleep")) Console.WriteLine(q.Id+" ["+q.ProcessName+"]");}}
