/*
 * On scene start, gathers three test cases into one suite, runs it and hands the result to the
 * console reporter.
 */
using UnityEngine;
using SharpUnit;

public class Unity3D_TestRunner : MonoBehaviour
{
    void Start()
    {
        var suite = new TestSuite();
        suite.AddAll(new TestLevelPackProps());
        suite.AddAll(new AdjacencyUtilsTest());
        suite.AddAll(new ValidationStepsTests());
        var result = suite.Run(null);
        var reporter = new Unity3D_TestReporter();
        reporter.LogResults(result);
    }
}
