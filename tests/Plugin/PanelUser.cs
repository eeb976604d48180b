using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Galtarix.Tests.Plugin
{
	/// <summary>
	/// Plays the person at the panel: while the plug-in blocks in its modal screens, a timer waits
	/// for each expected screen on top and acts on it (types, presses buttons).
	/// </summary>
	internal sealed class PanelUser
	{
		private readonly Queue<KeyValuePair<Type, Action<Form>>> steps = new Queue<KeyValuePair<Type, Action<Form>>>();
		public readonly List<string> Seen = new List<string>();

		public PanelUser On<T>(Action<T> act) where T : Form
		{
			steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => act((T) f)));
			return this;
		}

		/// <summary>Runs the blocking call while the steps are played; every step must have run.</summary>
		public T Run<T>(Func<T> show)
		{
			Stopwatch idle = Stopwatch.StartNew();
			Timer timer = new Timer { Interval = 60 };
			Exception failure = null;
			timer.Tick += (s, e) =>
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.IsHandleCreated);
				if (steps.Count > 0 && top != null && top.GetType() == steps.Peek().Key)
				{
					// The step runs from the message loop, not inside the tick: its action may open a
					// modal screen, whose loop must go on ticking for the next steps.
					Seen.Add(top.GetType().Name);
					idle.Restart();
					Action<Form> act = steps.Dequeue().Value;
					top.BeginInvoke(new MethodInvoker(() =>
					{
						try { act(top); }
						catch (Exception ex) { failure = failure ?? ex; steps.Clear(); CloseAll(); }
					}));
				}
				else if (idle.Elapsed.TotalSeconds > 20)
				{
					// Stuck: close what is open so the test ends and reports the missing step.
					idle.Restart();
					Seen.Add("stuck with " + string.Join("/", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? "" : "(hidden)"))));
					CloseAll();
				}
			};
			timer.Start();
			T result;
			try { result = show(); }
			finally { timer.Stop(); timer.Dispose(); }
			if (failure != null) throw new Exception("step failed", failure);
			Assert.True(steps.Count == 0, "screens seen: " + string.Join(", ", Seen) + "; next expected: " + (steps.Count > 0 ? steps.Peek().Key.Name : ""));
			return result;
		}

		private static void CloseAll()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList()) { f.DialogResult = DialogResult.Abort; f.Close(); }
		}

		public static T Find<T>(Control root, string name) where T : Control
		{
			return (T) root.Controls.Find(name, true).First();
		}

		/// <summary>Presses the button with this name or text.</summary>
		public static void Press(Control root, string nameOrText)
		{
			Button b = All(root).OfType<Button>().First(c => c.Name == nameOrText || c.Text.Trim() == nameOrText);
			Assert.True(b.Enabled && b.Visible, nameOrText + " is not usable");
			b.PerformClick();
		}

		public static IEnumerable<Control> All(Control root)
		{
			foreach (Control c in root.Controls)
			{
				yield return c;
				foreach (Control k in All(c)) yield return k;
			}
		}
	}
}
