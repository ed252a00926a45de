/*
 * Renders the loaded temporal constraint matrix as a DOT digraph, with one labelled edge per entry
 * that is off the diagonal and not NO_EDGE, and writes it to a file.
 */
using System;
using System.Text;
using System.IO;
namespace IterativeMCScheduling
{
	internal class GraphvizWritter
	{

		public GraphvizWritter()
		{
		}

		/// <summary>
		/// Writes the temporal constraints that were loaded as a DOT digraph, one edge each.
		/// </summary>
		public void write(String filename, IMCScheduling data)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("digraph TC {");
			for (int i = 0; i < data.n + 2; i++)
				for (int j = 0; j < data.n + 2; j++)
					if (i != j && data.adjency[i, j] != FloydWarshallLongestPaths.NO_EDGE)
						appendTC(new TempCon(data.tasks[i], data.tasks[j], data.adjency[i, j]), sb);
			sb.AppendLine("}");

			// StreamWriter creates the file or overwrites an existing one.
			using (StreamWriter writer = new StreamWriter(filename)) 
			{
				writer.Write(sb.ToString());
			}
		}

		private void appendTC(TempCon tc, StringBuilder sb) {
			sb.Append("\t");
			// Task ids serve as DOT node names, and each label is the raw constraint length.
			sb.Append(tc.source.id);
			sb.Append(" -> ");
			sb.Append(tc.dest.id);
			sb.Append(" [label = \"");
			sb.Append(tc.origValue);
			sb.Append("\" ];");
			sb.AppendLine();
		}
	}
}
