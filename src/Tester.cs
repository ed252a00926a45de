/*
 * Console harness that runs the IMCScheduling heuristic on instance files and prints the results.
 * File paths are built by plain concatenation as inDir + name + extension, so inDir must end with
 * a path separator. The directory methods collect every *.in file, strip it to its bare name and
 * hand that name to the per-file methods. When a matching .sol file exists, loadSolution reads it
 * as the ILP reference result, which is printed beside the heuristic plan. The cyclic variants
 * repeat load and solve without printing the plans.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace IterativeMCScheduling
{
    class Tester
    {
        public static void testFile(string inDir, string filename)
        {
            IMCScheduling scheduler = new IMCScheduling();
            scheduler.load(inDir + filename + ".in");
            IPlan plan = scheduler.solve();

            Console.WriteLine(filename);
            if (File.Exists(inDir + filename + ".sol"))
            {
                IPlan plan_ilp = loadSolution(inDir, filename);
                Console.WriteLine("ILP solution:       " + plan_ilp.ToString());
            }
            Console.WriteLine("Heuristic solution: " + plan);
        }

        /// <summary>
        /// Builds a new scheduler on each of count passes and discards every plan; a count of zero
        /// or less runs nothing.
        /// </summary>
        public static void testFileCyclic(string inDir, string filename, int count)
        {
            for (int i = 0; i < count; ++i)
            {
                IMCScheduling scheduler = new IMCScheduling();
                scheduler.load(inDir + filename + ".in");
                scheduler.solve();
            }
        }

        public static void testDirectory(string inDir)
        {
            // For a file "dir/a.in" this yields "a", so testFile rebuilds "dir/" + "a" + ".in".
            string[] instanceFiles = Directory.GetFiles(inDir, "*.in").Select(path => Path.GetFileNameWithoutExtension(path)).ToArray();
            foreach (String file in instanceFiles)
            {
                testFile(inDir, file);
            }
        }

        /// <summary>
        /// Same as testFile, but it returns the plan and leaves the ILP line to the caller.
        /// </summary>
        public static IPlan measureFile(string inDir, string filename)
        {
            IMCScheduling scheduler = new IMCScheduling();
            scheduler.load(inDir + filename + ".in");
            IPlan plan = scheduler.solve();

            // These are read through the type name, so they are static members of Plan and are not
            // tied to this plan.
            Console.WriteLine("Buld succ:   " + Plan.buldozingSucc);
            Console.WriteLine("Buld unsucc: " + Plan.buldozingNotSucc);
            Console.WriteLine(filename);
            Console.WriteLine("Heuristic solution: " + plan);
            return plan;
        }

        public static void measureDirectory(string inDir)
        {
            string[] instanceFiles = Directory.GetFiles(inDir, "*.in").Select(path => Path.GetFileNameWithoutExtension(path)).ToArray();

            foreach (String file in instanceFiles)
            {
                measureFile(inDir, file);
                // Here the ILP line comes after measureFile's output, whereas testFile prints it
                // before the heuristic line.
                if (File.Exists(inDir + file + ".sol"))
                {
                    IPlan plan_ilp = loadSolution(inDir, file);
                    Console.WriteLine("ILP solution:       " + plan_ilp.ToString());
                }
            }
        }

        public static void testDirectoryCyclic(string inDir, int count)
        {
            string[] instanceFiles = Directory.GetFiles(inDir, "*.in").Select(path => Path.GetFileNameWithoutExtension(path)).ToArray();
            foreach (String file in instanceFiles)
            {
                // The name is printed once, before its repeated runs.
                Console.WriteLine(file);
                testFileCyclic(inDir, file, count);
            }
        }

        /// <summary>
        /// Only the first line of the .sol file is read. The exact text "No solution" yields the
        /// NullPlan singleton; any other line is parsed as an int, so "42" gives new Solution(42).
        /// An empty file gives a null line, which Convert.ToInt32 turns into 0, and non-numeric
        /// text throws FormatException.
        /// </summary>
        public static IPlan loadSolution(string inDir, string filename)
        {
            string str;
            using (StreamReader reader = new StreamReader(inDir + filename + ".sol", Encoding.Default))
            {
                str = reader.ReadLine();
                if (String.Compare(str, "No solution") == 0)
                { 
                    // Returning inside the using block still disposes the reader.
                    return NullPlan.GetInstance(); 
                }
            }

            return new Solution(Convert.ToInt32(str));
        }
    }
}
