/*
 * Loads example inputs into IMCScheduling and checks solve: a makespan of 5 for optimum, every
 * pairwise constraint on lasttask's plan, and NullPlan for cycle.
 */
using System;
using Xunit;

namespace IterativeMCScheduling.Tests
{
	public class SolveTests
	{
		internal static IMCScheduling Load(String name)
		{
			IMCScheduling scheduling = new IMCScheduling();
			scheduling.load(MeasureDirectoryTests.Examples + name + ".in");
			return scheduling;
		}

		[Fact]
		public void SolveFindsTheKnownOptimum()
		{
			Assert.Equal(5, Load("optimum").solve().GetCompletionTime());
		}

		[Fact]
		public void SolveMeetsTheConstraintsLeavingTheLastTask()
		{
			IMCScheduling scheduling = Load("lasttask");
			Plan plan = Assert.IsType<Plan>(scheduling.solve());

			// Indices run from 0 to n inclusive. Each D[i, j] is a least start distance from i to
			// j, so a negative entry caps how far j may start before i.
			for (int i = 0; i <= scheduling.n; i++)
				for (int j = 0; j <= scheduling.n; j++)
					Assert.True(plan.start[j] >= plan.start[i] + scheduling.D[i, j], i + " -> " + j);
		}

		[Fact]
		public void SolveGivesNullPlanOnAPositiveCycle()
		{
			Assert.Same(NullPlan.GetInstance(), Load("cycle").solve());
		}
	}
}
