/*
 * Copies the optimum example into a fresh temp directory and exports it to a .gvz file. Its
 * tab-indented edge lines are checked against the expected labelled edges in any order. The file
 * is then rendered with DotToPNG, and the test checks that the image starts with the PNG
 * signature.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace IterativeMCScheduling.Tests
{
	public class GraphvizTests
	{
		[Fact]
		public void ExportToGraphvizThenDotToPNGDrawTheConstraints()
		{
			String dir = Directory.CreateTempSubdirectory().FullName + "/";
			File.Copy(MeasureDirectoryTests.Examples + "optimum.in", dir + "optimum.in");

			MainClass.ExportToGraphviz(dir, "optimum");

			String[] edges = File.ReadAllLines(dir + "optimum.gvz").Where(line => line.StartsWith("\t")).OrderBy(line => line).ToArray();
			String[] expected = {
				"0 -> 1 [label = \"0\" ];", "0 -> 2 [label = \"0\" ];", "0 -> 3 [label = \"0\" ];", "0 -> 4 [label = \"0\" ];",
				"1 -> 3 [label = \"2\" ];", "1 -> 5 [label = \"4\" ];", "2 -> 5 [label = \"3\" ];", "3 -> 1 [label = \"-5\" ];",
				"3 -> 5 [label = \"3\" ];", "4 -> 2 [label = \"1\" ];", "4 -> 5 [label = \"2\" ];" };
			Assert.Equal(expected.Select(edge => "\t" + edge).OrderBy(line => line), edges);

			MainClass.DotToPNG(dir, "optimum");

			// Polls up to 100 times at 100 ms, about ten seconds, because the PNG may appear only
			// after DotToPNG returns. The extra pause lets writing finish before the bytes are
			// read.
			for (int i = 0; i < 100 && !(File.Exists(dir + "optimum.png") && new FileInfo(dir + "optimum.png").Length > 0); i++)
				Thread.Sleep(100);
			Thread.Sleep(200);
			Assert.Equal(new byte[] { 0x89, (byte) 'P', (byte) 'N', (byte) 'G' }, File.ReadAllBytes(dir + "optimum.png").Take(4));
		}
	}
}
