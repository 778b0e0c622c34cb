/*
 * Drives a CountDown of 180 seconds by hand on an empty level, with one Engine.Frame and one
 * update per sixtieth of a second. It checks that the countdown holds before start, that a second
 * start does not restart it (180 − 65.5 shows 1:54), and that it stops at 0:00.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CountDownTests
{
	[Fact]
	public void CountsDownOnlyOnceStartedAndStopsAtZero()
	{
		Engine.BuildLevel = level => { };
		Engine.Start("empty", RuntimePlatform.LinuxPlayer);
		CountDown countdown = new CountDown(180);
		Action<float> run = seconds =>
		{
			for (int i = 0; i < seconds * 60; i++)
			{
				Engine.Frame();
				countdown.update();
			}
		};
		run(5);
		Assert.Equal((3, 0), (countdown.minutes_left(), countdown.seconds_left()));
		countdown.start();
		run(55.5f);
		countdown.start();
		run(10);
		Assert.Equal((1, 54), (countdown.minutes_left(), countdown.seconds_left()));
		run(120);
		Assert.Equal((0, 0), (countdown.minutes_left(), countdown.seconds_left()));
	}
}
