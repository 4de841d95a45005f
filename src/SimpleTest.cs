/*
 * Minimal SharpUnit fixture: SetUp fills a string, TearDown clears it, and two tests assert
 * opposite things about it.
 */
using SharpUnit;
using UnityEngine;

public class SimpleTest : TestCase
{
    private string m_dummy;

    public SimpleTest()
    {
    }

    // test fixture setUp method
    public override void SetUp()
    {
        m_dummy = "bla bla bla";
    }

    // test fixture teardown method
    public override void TearDown()
    {
        m_dummy = null;
    }

    [UnitTest]
    public void TestDummy_Pass()
    {
        Assert.NotNull(m_dummy);
    }


    /// <summary>
    /// Asserts null on the value SetUp has just set, so this test reports a failure whenever it
    /// runs.
    /// </summary>
    [UnitTest]
    public void TestDummy_Fail()
    {
        Assert.Null(m_dummy);
    }

}
