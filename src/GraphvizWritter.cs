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
		/// Opens the file and leaves it empty. appendTC is never called here.
		/// </summary>
		public void write(String filename, IMCScheduling data)
		{
			using (StreamWriter writer = new StreamWriter(filename)) 
			{
			}
		}

		/// <summary>
		/// Writes one DOT edge labelled with the original constraint value, for example "\t1 -&gt;
		/// 2 [label = "5" ];".
		/// </summary>
		private void appendTC(TempCon tc, StringBuilder sb) {
			sb.Append("\t");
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
