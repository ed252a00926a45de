/*
 * Solves every instance in a directory, prints each heuristic and reference result, and reports
 * average bulldozing counts and the share of instances where the heuristic failed although a
 * reference solution exists.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;

namespace IterativeMCScheduling
{
    public class MeasuringStatisticaly
    {
        public int nMeasures;
        public double optimality;
        public int nUnsolved;
        public double unsolved;
        public double bulldozingSucc;
        public double bulldozingUnSucc;
		
        double runningTime;

        public IPlan measureFile(String inDir, String filename)
        {
            IMCScheduling scheduling = new IMCScheduling();

            scheduling.load(inDir + filename + ".in");

	        IPlan heur = scheduling.solve();
	        
            // Plan's counters are static and not reset here, so these lines show totals
            // accumulated over all files solved so far.
            Console.WriteLine("Buld succ:   " + Plan.buldozingSucc);
            Console.WriteLine("Buld unsucc: " + Plan.buldozingNotSucc);
            Console.WriteLine(filename);
            Console.WriteLine("Heuristic solution: " + heur);
            
            return heur;
        }

        public void measureDirectory(String inDir)
        {
            String[] files = Directory.GetFiles(inDir, "*.in").Select(path => Path.GetFileNameWithoutExtension(path)).ToArray();

            nMeasures = files.Length;

            IPlan heur, ilp;
            foreach (String filename in files)
            {
                heur = measureFile(inDir, filename);
	            
	            if (File.Exists(inDir + filename + ".sol")) {
		            ilp = Tester.loadSolution(inDir, filename);
		            Console.WriteLine("ILP solution:       "+ilp.ToString());
		            
	    	        // An instance counts as unsolved when the heuristic returned NullPlan while
	    	        // the loaded reference is a Solution.
	    	        if (heur is NullPlan && ilp is Solution)
	    	        	nUnsolved++;
	            }
            
            }
            
            // Per-file averages of the accumulated counters; with no .in files nMeasures is 0 and
            // the double divisions give NaN or infinity rather than throwing.
            bulldozingSucc = Plan.buldozingSucc / (double) nMeasures;
            bulldozingUnSucc = Plan.buldozingNotSucc / (double) nMeasures;
            
            unsolved = nUnsolved / (double) nMeasures;

            Console.WriteLine(ToString());
        }

        /// <summary>
        /// This hides object.ToString.
        /// </summary>
        public String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("nMeasures: " + nMeasures);
            sb.AppendLine("bull succ: " + bulldozingSucc);
            sb.AppendLine("bull unsucc" + bulldozingUnSucc);
            sb.AppendLine("unsolved: " + unsolved);
            
        	return sb.ToString();
        }

    }
}
