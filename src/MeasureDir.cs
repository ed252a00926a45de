/*
 * Measures every .in instance in a directory one after another and joins the per-instance results
 * into text, one line each, for the console or for files.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;

namespace IterativeMCScheduling
{	
	internal class MeasureDir
	{
	
		public Measure[] measures;
	
		public void MeasureDirectory(String inDir)
		{
			// Keeps only base names; measureFile adds the directory and extensions back.
			String[] files = Directory.GetFiles(inDir, "*.in").Select(path => Path.GetFileNameWithoutExtension(path)).ToArray();
		
			measures = new Measure[files.Length];
		
			for (int i = 0; i < measures.Length; i++)
			{
				measures[i] = new Measure();
				measures[i].measureFile(inDir, files[i]);
			}
		}
		
		public String ToLatex()
		{
			StringBuilder sb = new StringBuilder();
			
			// One row per instance, in the order the files were listed.
			for (int i = 0; i < measures.Length; i++)
				sb.AppendLine(measures[i].ToLatex());
		
			return sb.ToString();
		}
		
		public String TimeAndCtoLatex()
		{
			StringBuilder sb = new StringBuilder();
			
			for (int i = 0; i < measures.Length; i++)
				sb.AppendLine(measures[i].TimeAndCtoLatex());
		
			return sb.ToString();
		}
		
		public String InputToLatex()
		{
			StringBuilder sb = new StringBuilder();
			
			for (int i = 0; i < measures.Length; i++)
				sb.AppendLine(measures[i].inputToLatex());
		
			return sb.ToString();
		}

		/// <summary>
		/// Declared without override, so it hides object.ToString and runs only through a
		/// MeasureDir-typed reference.
		/// </summary>
		public String ToString()
		{
			StringBuilder sb = new StringBuilder();
		
			for (int i = 0; i < measures.Length; i++)
				sb.AppendLine(measures[i].ToString());
		
			return sb.ToString();        
		}
		
		public void LatexTableToFile(String dir, String filename)
		{
			String text = ToLatex();
			// dir and filename are concatenated as given, and StreamWriter overwrites any existing
			// file.
			using (StreamWriter writer = new StreamWriter(dir + filename))
				writer.Write(text);
		}
		
		public void TimeAndCToFile(String dir, String filename)
		{
			String text = TimeAndCtoLatex();
			using (StreamWriter writer = new StreamWriter(dir + filename))
				writer.Write(text);
		}
		
		public void LatexInputToFile(String dir, String filename)
		{
			String text = InputToLatex();
			using (StreamWriter writer = new StreamWriter(dir + filename))
				writer.Write(text);
		}

	}
}
