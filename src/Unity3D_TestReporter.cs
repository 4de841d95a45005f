/*
 * Routes SharpUnit results into the Unity console: the summary goes out as a log line and each
 * failure as an error.
 */
using SharpUnit;
using System;
using UnityEngine;

public class Unity3D_TestReporter : TestReporter
{
    protected override void LogSummary()
    {
        // A null result leaves nothing to summarise, so only a warning is logged.
        if (Result == null)
        {
            Debug.LogWarning("No test results to report, did you add tests to the test suite?");
            return;
        }
        Debug.Log(Result.GetSummary());
    }

    protected override void LogFailure(Exception error)
    {
        if (error != null)
        {
            string msg = string.Empty;
            // The type comparison is exact, so only a plain TestException contributes its
            // Description. Any other exception, subclasses included, gets an empty prefix before
            // the full exception text.
            if (typeof (TestException) == error.GetType())
            {
                var te = error as TestException;
                msg = te.Description;
            }
            Debug.LogError(msg + "\n" + error.ToString());
        }
    }
}
