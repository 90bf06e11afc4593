/*
 * Checks several unrelated helpers of the support library: the public-key check on assembly files,
 * list view sorting, saving and restoring form bounds, the single-instance guard, the splash
 * screen's threads and the version string. Each test builds its own objects and asserts on their
 * visible results. The class is in the "ui" collection, so it never runs in parallel with the
 * other window tests. The form test runs its body through Ui.Run on an STA thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EVTADOR.Support;
using EVTADOR.Windows.Forms;
using EVTADOR.Windows.Forms.AppUpdater;
using Xunit;

namespace EVTADOR.Tests
{
	[Collection("ui")]
	public class LibraryTests
	{
		[Fact]
		public void KeyValidator_AcceptsAListedKeyOrAnExceptedFile_RejectsTheRest()
		{
			// Any strong-named framework assembly serves here; its real public key is read from
			// the file so that the listed-key case can match.
			string signed = typeof(System.Xml.XmlDocument).Assembly.Location;
			byte[] key = AssemblyName.GetAssemblyName(signed).GetPublicKey();
			byte[] other = (byte[])key.Clone();
			// Flipping every bit of the last byte gives a key that differs from the real one in a
			// single byte, so the test below shows a near miss is rejected.
			other[other.Length - 1] ^= 0xFF;
			KeyValidator validator = new KeyValidator();

			Assert.True(validator.Validate(signed, new byte[][] { other, key }, null));
			Assert.False(validator.Validate(signed, new byte[][] { other }, null));
			// A missing file with no exception entry is refused. The next assertion shows the
			// exception list is matched on the file name without regard to case: tool.dll admits
			// /nonexistent/Tool.DLL although the file does not exist.
			Assert.False(validator.Validate("/nonexistent/Tool.dll", new byte[][] { key }, null));
			Assert.True(validator.Validate("/nonexistent/Tool.DLL", new byte[][] { key }, new string[] { "tool.dll" }));
		}

		[Theory]
		[InlineData(ListViewItemSorter.SortOrder.Ascending, new[] { "apple", "Banana", "cherry" })]
		[InlineData(ListViewItemSorter.SortOrder.Descending, new[] { "cherry", "Banana", "apple" })]
		public void ListViewItemSorter_SortsByTheChosenColumnIgnoringCase(ListViewItemSorter.SortOrder order, string[] expected)
		{
			ListViewItem[] items =
			{
				new ListViewItem(new[] { "1", "cherry" }),
				new ListViewItem(new[] { "2", "apple" }),
				new ListViewItem(new[] { "3", "Banana" }),
			};

			// Column 1 is the second subitem. Ignoring case puts Banana between apple and cherry;
			// an ordinal comparison would put Banana first, because 'B' (0x42) sorts before 'a'
			// (0x61).
			Array.Sort(items, new ListViewItemSorter { ColumnToSort = 1, ColumnSortOrder = order });

			Assert.Equal(expected, Array.ConvertAll(items, i => i.SubItems[1].Text));
		}

		[Fact]
		public void FormPosManager_RestoresTheBoundsSavedWhenTheFormClosed()
		{
			// A fresh name on each run, so no bounds saved by an earlier run can be restored.
			string name = "PosTest" + Guid.NewGuid().ToString("N");
			Ui.Run(() =>
			{
				using (Form first = new Form { Name = name, StartPosition = FormStartPosition.Manual })
				{
					FormPosManager.GetInstance().RegisterForm(first);
					first.Show();
					first.Location = new Point(120, 80);
					first.ClientSize = new Size(300, 200);
					// Lets the window handle the pending move and resize messages before it
					// closes, so the new bounds are the ones saved.
					Application.DoEvents();
					first.Close();
				}

				using (Form second = new Form { Name = name })
				{
					// Registering alone restores the bounds; the second form is never shown.
					FormPosManager.GetInstance().RegisterForm(second);
					Assert.Equal(new Point(120, 80), second.Location);
					Assert.Equal(new Size(300, 200), second.ClientSize);
					Assert.Equal(FormStartPosition.Manual, second.StartPosition);
				}
			});
		}

		[Fact]
		public void SingleInstance_IsFirstUntilDisposed_ASecondWhileItLivesIsNot()
		{
			// The first block proves that Dispose gives up the claim, so the next instance is
			// first again.
			using (SingleInstance earlier = new SingleInstance())
				Assert.True(earlier.FirstInstance);

			using (SingleInstance first = new SingleInstance())
			{
				Assert.True(first.FirstInstance);
				using (SingleInstance second = new SingleInstance())
					Assert.False(second.FirstInstance);
			}
		}

		[Fact]
		public void SplashScreen_HideClosesItWithoutAFaultOnTheSplashThread()
		{
			object fault = null;
			// An exception on the splash thread never reaches the test thread, so it is caught
			// through the domain-wide event and asserted null below.
			UnhandledExceptionEventHandler record = (s, e) => fault = e.ExceptionObject;
			AppDomain.CurrentDomain.UnhandledException += record;
			try
			{
				SplashForm splash = new SplashForm();
				SplashScreenController.Show(splash, 30);
				// Polls for up to 200 × 50 ms = 10 s for the splash thread to show the form.
				for (int i = 0; i < 200 && !splash.Visible; i++)
					Thread.Sleep(50);
				Assert.True(splash.Visible);

				SplashScreenController.Hide();
				// A status message sent after Hide must be dropped without an error.
				SplashScreenController.SetStatusMessage("ignored after Hide");

				// The splash thread goes on after ShowDialog returns.
				Thread.Sleep(1000);
				Assert.False(splash.Visible);
				Assert.Null(fault);
			}
			finally
			{
				AppDomain.CurrentDomain.UnhandledException -= record;
			}
		}

		[Fact]
		public void AppVersion_IsTheCallingAssemblysFourPartVersion()
		{
			Assert.Equal("1.2.3.4", AppUtility.AppVersion);
		}
	}
}
