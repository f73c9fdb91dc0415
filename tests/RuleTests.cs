using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RuleTests {

	[Fact]
	public void InterceptTimeCoversStillEqualSpeedTwoRootsAndNoIntercept () {
		Vector3 ahead = new Vector3 (0f, 0f, 10f);
		// a still target needs no lead
		Assert.Equal (0f, BasicCannon.FirstOrderInterceptTime (20f, ahead, Vector3.zero));
		// a target as fast as the shot, coming straight in, meets it halfway
		Assert.Equal (0.25f, BasicCannon.FirstOrderInterceptTime (20f, ahead, new Vector3 (0f, 0f, -20f)), 3);
		// coming in at 30 against a shot of 20: roots 0.2 and 1, the earlier one is taken
		Assert.Equal (0.2f, BasicCannon.FirstOrderInterceptTime (20f, ahead, new Vector3 (0f, 0f, -30f)), 3);
		// crossing at 30 against a shot of 20: no intercept
		Assert.Equal (0f, BasicCannon.FirstOrderInterceptTime (20f, ahead, new Vector3 (30f, 0f, 0f)));
	}
}
