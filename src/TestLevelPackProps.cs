/*
 * Checks the counters a LevelPack exposes (wrenches, stars, completed levels) against the fixed
 * values 4, 24 and 10. TearDown drops the pack reference after each test.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using SharpUnit;
using UnityEngine;

public class TestLevelPackProps : TestCase
{
    public TestLevelPackProps() { }

    private LevelPack _testLevelPack;

    // test fixture setUp method
    public override void SetUp()
    {
        // 4 perfect and 6 two-star levels: 10 completed, 24 stars, 4 wrenches; then one unlocked.
        _testLevelPack = new LevelPack();
        for (int i = 0; i < LevelPack.LevelsPerScreen; i++)
        {
            var status = i < 4 ? AchievementUtils.LevelCompletionStatus.Perfect
                : i < 10 ? AchievementUtils.LevelCompletionStatus.TwoStars
                : i == 10 ? AchievementUtils.LevelCompletionStatus.Unlocked
                : AchievementUtils.LevelCompletionStatus.Locked;
            _testLevelPack.levels.Add(new Level(i, new LevelAchievement(status)));
        }
    }


    // test fixture teardown method
    public override void TearDown()
    {
        _testLevelPack = null;
    }

    [UnitTest]
    public void TestWrenchCount()
    {
        Assert.Equal(_testLevelPack.WrenchCount, 4);
    }

    [UnitTest]
    public void TestStarCount()
    {
        Assert.Equal(_testLevelPack.StarCount, 24);
    }

    [UnitTest]
    public void TestCompleteLevelsCount()
    {
        Assert.Equal(_testLevelPack.CompletedLevelsCount, 10);
    }
}
