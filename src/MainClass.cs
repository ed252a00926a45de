/*
 * Entry point that measures every instance in a directory and writes its LaTeX rows to files; the
 * other methods measure a single file, export one instance to DOT, or render a DOT file to PNG.
 */
using System;
using System.Diagnostics;

namespace IterativeMCScheduling
{
	class MainClass
	{
		public static void Main(string[] args)
		{
			// The first argument is the instance directory and the second the output directory; a
			// built-in default is used for each one missing.
			String indir = args.Length > 0 ? args[0] : "C:/Users/user/Workspace/MCTests/HeuristicSet2/";

			MeasureDirectory(indir, args.Length > 1 ? args[1] : "C:/Users/user/Workspace/");
	        
	        Console.ReadKey();
		}
		
		public static void MeasureFile(String indir, String filename) {
			Measure m = new Measure();
			m.measureFile(indir, filename);
			
			Console.WriteLine(m.ToLatex());
		}
		
		public static void MeasureDirectory(String indir, String dir) {
		  MeasureDir m = new MeasureDir();
	      m.MeasureDirectory(indir);
	      Console.WriteLine(m.ToLatex());
	      
				String name = "IRSFWB1p2";
				
	      // The output directory is joined to the file names by plain concatenation, so it needs a
	      // trailing separator.
	      m.LatexTableToFile(dir, name + ".txt");
	      m.LatexInputToFile(dir, name + "Input.txt");
	      m.TimeAndCToFile(dir, name + "timeAndC.txt");
		}
		
		public static void ExportToGraphviz(String inDir, String filename)
		{
			IMCScheduling scheduling = new IMCScheduling();
			scheduling.load(inDir + filename + ".in");
			
			GraphvizWritter gw = new GraphvizWritter();
			gw.write(inDir + filename + ".gvz", scheduling);
		}
		
		public static void DotToPNG(String dir, String filename)
		{

			String arguments = "-Tpng \"" + dir + filename + ".gvz\" -o \"" + dir + filename + ".png\"";
    		Process.Start("dot", arguments);

		}

	}
}
