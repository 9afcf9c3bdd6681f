/*
 * Picks items at random in proportion to their weights. The weights are laid end to end on a
 * number line, and the item is the one whose interval holds a random value.
 */
using System.Collections.Generic;

namespace GameLogicEngine
{
	public class RandomWeightPeriodGenerator<T>
	{
		private struct RandomWeight
		{
			public float min;
			public float max;
			public T result;
			public bool check(float val) { return val >= min && val < max;}
		}

		private float CurrentMax = 0;
		private List<RandomWeight> weights_list = new List<RandomWeight>();
		private RND rnd = new RND ();

		public void Add(float weight, T obj)
		{
			RandomWeight w = new RandomWeight();
			w.result = obj;
			w.min = CurrentMax;
			// Weights 2 then 3 give intervals [0,2) and [2,5), and CurrentMax becomes 5.
			CurrentMax = w.max = CurrentMax + weight;

			weights_list.Add(w);
		}

		public T Rand()
		{
			var val = rnd.Range(0, CurrentMax - 0.0000001f);

			foreach (RandomWeight w in weights_list) 
			{
				if (w.check(val))
					return w.result;
			}

			return default(T);
		}

		public int Count ()
		{
			return weights_list.Count;
		}
	}
}
