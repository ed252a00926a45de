/*
 * Runs the scheduler on one instance, times solve, and keeps its sizes, initial bounds, result, an
 * optional reference solution and the bulldozing counters for printing as text or LaTeX rows.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace IterativeMCScheduling
{
    public class Measure
    {
		
		public int n;
		public int m;
		public int maxCrit;
		public int lb;
		public int ub;
		public IPlan heuristicPlan;
		public IPlan optimalPlan;
		public int bulldozingSucc;
		public int bulldozingUnsucc;
		public TimeSpan runningTime;
		public String inDir;
		public String filename;
				
        public void measureFile(String inDir, String filename)
        {
			this.inDir = inDir;
			this.filename = filename;
			IMCScheduling scheduling = new IMCScheduling();

			scheduling.load(inDir + filename + ".in");
			n = scheduling.n;
			m = scheduling.m;
			maxCrit = scheduling.maxCrit;
			
			// The counters are static on Plan and shared by every run, so they are zeroed before
			// solve to count only this instance.
			Plan.buldozingSucc = 0;
	        Plan.buldozingNotSucc = 0;
	        
	        Stopwatch sw = new Stopwatch();
	        sw.Start();
	        // Only solve is timed; loading the instance and the .sol file is not.
	        heuristicPlan = scheduling.solve();
	        sw.Stop();
	        
			runningTime = sw.Elapsed;
	        // These are the bounds computed before the search narrowed lb and ub.
	        lb = scheduling.originalLB;
	        ub = scheduling.originalUB;
	
	        // Without a .sol file optimalPlan stays null, which ToLatex prints as "-".
	        if (File.Exists(inDir + filename + ".sol")) 
	            optimalPlan = Tester.loadSolution(inDir, filename);
	          
            bulldozingSucc = Plan.buldozingSucc;
            bulldozingUnsucc = Plan.buldozingNotSucc;
        }
        
        public String ToLatex()
        {
       		// Builds one table row of file name, heuristic result, reference result, runtime, lb,
       		// ub and the two counters, separated by & and ended by a LaTeX row break.
       		StringBuilder sb = new StringBuilder();
       		
       		sb.Append(filename);
       		sb.Append(" & ");
       		sb.Append(heuristicPlan.ToString());
       		sb.Append(" & ");
       		
       		if (optimalPlan != null)
       			sb.Append(optimalPlan.ToString());
       		else
       			sb.Append("-");
       		sb.Append(" & ");
       		
       		sb.Append(runtime());
       		sb.Append(" & ");

       		sb.Append(lb);
       		sb.Append(" & ");
       		sb.Append(ub);
       		sb.Append(" & ");
       		sb.Append(bulldozingSucc);
       		sb.Append(" & ");
       		sb.Append(bulldozingUnsucc);
       		sb.Append(" \\\\");
       		
       		return sb.ToString();
        }
        
        public String TimeAndCtoLatex()
        {
       		// Row fragment that begins with & and holds only the heuristic result and runtime, for
       		// appending after other columns.
       		StringBuilder sb = new StringBuilder();
       		
       		sb.Append(" & ");
       		sb.Append(heuristicPlan);
       		sb.Append(" & ");
       		sb.Append(runtime());

       		return sb.ToString();
        }
        
        //name & n & m & maxCrit \\
        public String inputToLatex()
        {
       		StringBuilder sb = new StringBuilder();
       		
       		sb.Append(filename);
       		sb.Append(" & ");
       		sb.Append(n);
       		sb.Append(" & ");
       		sb.Append(m);
       		sb.Append(" & ");
       		sb.Append(maxCrit);
       		sb.Append(" \\\\");
       		
       		return sb.ToString();       		
        }
		 
		
		public override String ToString()
		{
       		StringBuilder sb = new StringBuilder();
			
       		sb.Append(inDir);
       		sb.AppendLine(filename);
       		sb.AppendLine(heuristicPlan.ToString());
       		
       		if (optimalPlan != null)
       			sb.AppendLine(optimalPlan.ToString());
       		
       		sb.Append("running time:");
       		sb.Append(runtime());
       		sb.AppendLine(" ms");
       		sb.Append("buld succ: ");
       		sb.AppendLine(bulldozingSucc.ToString());
       		sb.Append("bulldozing unsucc: ");
       		sb.AppendLine(bulldozingUnsucc.ToString());
       		sb.Append("lb: ");
       		sb.AppendLine(lb.ToString());
        	sb.Append("ub: ");
       		sb.AppendLine(ub.ToString());
        			
			return sb.ToString();
		}
		
		private String runtime()
		{
	   		// Truncates to whole milliseconds, then expresses seconds: 1234.7 ms becomes 1234 and
	   		// prints as 1.234.
	   		return ((int) runningTime.TotalMilliseconds / 1000.0).ToString();
		}
    }
}
