using UnityEngine;
using Xunit;

public class MoveRulesTests : GameTest
{
	[Fact]
	public void RoundedVectorKeepsYWhenAsked()
	{
		Vector3 v = new Vector3(1.4f, 2.6f, -0.6f);
		Assert.Equal(new Vector3(1f, 2.6f, -1f), SimpleOperations.getRoundedVector(v, roundY: false));
		Assert.Equal(new Vector3(1f, 3f, -1f), SimpleOperations.getRoundedVector(v));
	}
}
