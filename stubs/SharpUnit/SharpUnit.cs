// Stand-in for the SharpUnit test framework: a suite runs every [UnitTest] method of its test
// cases by reflection, SetUp before and TearDown after each, and records passes and failures.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SharpUnit
{
	[AttributeUsage(AttributeTargets.Method)]
	public class UnitTestAttribute : Attribute
	{
	}

	public class TestException : Exception
	{
		public TestException(string description) : base(description)
		{
			Description = description;
		}

		public string Description { get; private set; }
	}

	public abstract class TestCase
	{
		public virtual void SetUp() { }

		public virtual void TearDown() { }
	}

	public static class Assert
	{
		public static void Equal(object expected, object actual)
		{
			if (!Equals(expected, actual)) throw new TestException(expected + " is not equal to " + actual);
		}

		public static void Null(object value)
		{
			if (value != null) throw new TestException("Expected null but was " + value);
		}

		public static void NotNull(object value)
		{
			if (value == null) throw new TestException("Expected a value but was null");
		}
	}

	public class TestResult
	{
		public List<string> Passed = new List<string>();
		public List<string> Failed = new List<string>();
		public List<Exception> Failures = new List<Exception>();

		public string GetSummary()
		{
			string s = string.Format("{0} tests run, {1} passed, {2} failed", Passed.Count + Failed.Count, Passed.Count, Failed.Count);
			return Failed.Count == 0 ? s : s + ": " + string.Join(", ", Failed);
		}
	}

	public class TestSuite
	{
		private readonly List<KeyValuePair<TestCase, MethodInfo>> _tests = new List<KeyValuePair<TestCase, MethodInfo>>();

		public void AddAll(TestCase test)
		{
			foreach (MethodInfo m in test.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (m.IsDefined(typeof(UnitTestAttribute), true) && m.GetParameters().Length == 0)
					_tests.Add(new KeyValuePair<TestCase, MethodInfo>(test, m));
			}
		}

		public TestResult Run(TestResult result)
		{
			if (result == null) result = new TestResult();
			foreach (KeyValuePair<TestCase, MethodInfo> t in _tests)
			{
				string name = t.Key.GetType().Name + "." + t.Value.Name;
				try
				{
					t.Key.SetUp();
					try
					{
						t.Value.Invoke(t.Key, null);
					}
					finally
					{
						t.Key.TearDown();
					}
					result.Passed.Add(name);
				}
				catch (Exception e)
				{
					result.Failed.Add(name);
					result.Failures.Add(e is TargetInvocationException ? e.InnerException : e);
				}
			}
			return result;
		}
	}

	public abstract class TestReporter
	{
		protected TestResult Result { get; private set; }

		public void LogResults(TestResult result)
		{
			Result = result;
			LogSummary();
			if (result == null) return;
			foreach (Exception e in result.Failures) LogFailure(e);
		}

		protected abstract void LogSummary();

		protected abstract void LogFailure(Exception error);
	}
}
