/*
 * Runs MeasureDirectory over the examples folder into a temp directory and checks the three tables
 * it writes: result rows, input sizes, and a three-line time table.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IterativeMCScheduling.Tests
{
	public class MeasureDirectoryTests
	{
		public static readonly String Examples = Path.Combine(AppContext.BaseDirectory, "examples") + "/";

		[Fact]
		public void MeasureDirectoryWritesTheThreeTables()
		{
			String outDir = Directory.CreateTempSubdirectory().FullName + "/";

			MainClass.MeasureDirectory(Examples, outDir);

			String table = File.ReadAllText(outDir + "IRSFWB1p2.txt");
			Assert.Contains("optimum & 5 & 5 & ", table);
			Assert.Contains("cycle & NF & NF & ", table);
			Assert.Matches(@"lasttask & \d+ & - & ", table);
			String input = File.ReadAllText(outDir + "IRSFWB1p2Input.txt");
			Assert.Contains("optimum & 4 & 2 & 2 \\\\", input);
			Assert.Contains("lasttask & 5 & 2 & 3 \\\\", input);
			Assert.Equal(3, File.ReadAllLines(outDir + "IRSFWB1p2timeAndC.txt").Length);
		}
	}
}
