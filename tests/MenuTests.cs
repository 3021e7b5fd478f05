using UnityEngine;
using Xunit;

public class MenuTests : Session
{
	[Fact]
	public void PlayShowsTheStartScreenThenATapLoadsTheRun () {
		Do("tap 615 278", "wait 0.05");
		Assert.DoesNotContain("texture startBackGround 0,0,1024,768", Engine.drawn);
		Assert.Contains("texture startBackGround 0,0,1024,768", Do("wait 0.1"));
		Assert.Contains("load Runner", Do("tap 500 400"));
		Assert.Equal("Runner", Engine.scene);
	}
}
