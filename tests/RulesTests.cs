/*
 * Tests TileManager.CheckFarkleCondition by itself, on dice objects built with set faces, and
 * writes each pair found as type and value. The assembly attribute makes all tests run one at a
 * time, because they share one scene and PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
	// dice put on a board, sorted by face as DiceManager hands them in; each pair found is "type:value"
	[Theory]
	[InlineData("1 2 3 4 5 6", "8:0")]
	[InlineData("2 2 3 3 6 6", "7:0")]
	[InlineData("2 2 2 2 3 3", "4:2")]
	[InlineData("2 2 2", "3:2")]
	[InlineData("3 3 3 3 3", "5:3")]
	[InlineData("6 6 6 6 6 6", "6:6")]
	[InlineData("2 2 2 3 3 3", "3:2 3:3")]
	[InlineData("1 1 1 5", "3:1 2:5")]
	[InlineData("1 5", "1:1 2:5")]
	[InlineData("2 3 4 6 6 2", "")]
	public void CheckFarkleConditionFindsTheScoringDice(string faces, string expected)
	{
		List<GameObject> dice = new List<GameObject>();
		foreach (int face in faces.Split(' ').Select(int.Parse).OrderBy(f => f))
		{
			GameObject go = new GameObject("Dice");
			go.AddComponent<Dice>().miDiceNo = face;
			dice.Add(go);
		}
		// A throw with no scoring dice gives an empty list, as with 2 3 4 6 6 2.
		List<stPairValue> pairs = new GameObject("TileManager").AddComponent<TileManager>().CheckFarkleCondition(dice);
		Assert.Equal(expected, string.Join(" ", pairs.Select(p => p.iPairType + ":" + p.iPairValue)));
	}
}
