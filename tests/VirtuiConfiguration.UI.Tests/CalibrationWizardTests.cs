/*
 * Walks each calibration wizard through its pages on scale 1, pressing the wizard's own buttons
 * and reading what reached the box with m_rig.Ask. Next presses the next button and asserts the
 * page it lands on. A repeated index means a page refused to advance until its step was done, and
 * a jump means pages were skipped. The constructor turns on automatic adjustment by 30 days from a
 * past due date, which lets AssertFinished tell that Finish saved a new date. Ask takes a key to
 * read or key=value to set, and replies are compared as key=value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.UI.Calibration;
using WizardWorks;
using Xunit;

namespace VirtuiConfiguration.UI.Tests
{
    /// <summary>
    /// The five calibration wizards walked page by page on scale 1 of the iQube stand-in (cells 1-4), as a user
    /// does it: test weight, zero with the scale empty, span with the weight on, Finish.
    /// </summary>
    public sealed class CalibrationWizardTests : IDisposable
    {
        readonly Rig m_rig = new Rig();

        public CalibrationWizardTests()
        {
            m_rig.CalibrationSettings.AutoAdjustDueDate = true;
            m_rig.CalibrationSettings.DaysToAdjust = 30;
            // The date is in the past, so a saved date more than 29 days ahead can only come from
            // the adjustment at Finish.
            m_rig.CalibrationSettings.NextCalibrationDate = new DateTime(2020, 1, 1);
        }

        public void Dispose()
        {
            m_rig.Dispose();
        }

        static WizardWorksControl Wizard(Form form)
        {
            return Rig.Field<WizardWorksControl>(form, "wizardWorksControl1");
        }

        static void Press(Form form, string wizardButton)
        {
            // Searches only the wizard control's direct children, and Single requires exactly one
            // button with that name.
            Rig.Click(Wizard(form).Controls.Find(wizardButton, false).Single());
        }

        static void Next(Form form, int expectedPage)
        {
            Press(form, "nextButton");
            Assert.Equal(expectedPage, Wizard(form).CurrentPageIndex);
        }

        /// <summary>
        /// Type and Measure expect each point row to hold exactly one TextBox and one Button.
        /// </summary>
        static void Type(Control row, string text)
        {
            row.Controls.OfType<TextBox>().Single().Text = text;
        }

        static Button Measure(Control row)
        {
            return row.Controls.OfType<Button>().Single();
        }

        /// <summary>Finish records who calibrated, moves the due date on by the configured days and closes the wizard.</summary>
        void AssertFinished(Form form, string auditText)
        {
            Press(form, "finishButton");
            Assert.True(form.IsDisposed, "the wizard stays open after Finish");
            // There must be exactly one audit entry: the completion text followed by the user name
            // tester.
            Assert.Equal(new[] { auditText + " | tester" }, m_rig.Audit.Entries);
            var saved = new CalibrationSettings(m_rig.Persist);
            // Read through a new CalibrationSettings on the rig's store, so the date must have
            // been saved, not only set.
            Assert.True(saved.NextCalibrationDate > DateTime.Now.AddDays(29), "due date not adjusted: " + saved.NextCalibrationDate);
        }

        [Fact]
        public void TwoPointWizard_CalibratesZeroSpanAndLinearPoints_RefusingAPointEqualToThePreviousStep()
        {
            // The linear option adds the two points on page 4 after zero and span.
            var form = m_rig.Show(new MultiCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, m_rig.Settings, 1));
            Rig.Field<RadioButton>(form, "linearCalibrationButton").Checked = true;
            Next(form, 1);
            // A test weight of 0 is refused, so the page stays at 1 until 100 is entered.
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "0";
            Next(form, 1);
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "100";
            Next(form, 2);
            // The zero page stays at 2 until calibrateZeroButton has been pressed.
            Next(form, 2);
            // Calibrating the zero also writes the calibration type, 2-POINT here.
            Rig.Click(Rig.Field<Button>(form, "calibrateZeroButton"));
            Assert.Equal("SC1.CALTYPE=2-POINT", m_rig.Ask("SC1.CALTYPE"));
            Next(form, 3);
            m_rig.Load(25);
            Rig.Click(Rig.Field<Button>(form, "calibrateSpanButton"));
            Assert.Equal("SC1.WVAL=100", m_rig.Ask("SC1.WVAL"));
            Next(form, 4);

            var first = Rig.Field<FactoryCalibrationControl>(form, "factoryCalibrationControl2");
            var second = Rig.Field<FactoryCalibrationControl>(form, "factoryCalibrationControl3");
            m_rig.Load(12.5);
            Type(first, "50");
            Rig.Click(Measure(first));
            Assert.Equal("SC1.WLIN.V1=50", m_rig.Ask("SC1.WLIN.V1"));
            Type(second, "50");
            // Typing 50 again, equal to the first point, leaves the Measure button disabled; 75
            // enables it.
            Assert.False(Measure(second).Enabled, "a point equal to the previous step can be measured");
            m_rig.Load(18.75);
            Type(second, "75");
            Rig.Click(Measure(second));
            Assert.Equal("SC1.WLIN.V2=75", m_rig.Ask("SC1.WLIN.V2"));

            // Page 5 is skipped here.
            Next(form, 6);
            AssertFinished(form, "Corner match calibration completed successfully.");
        }

        [Fact]
        public void SingleCellWizard_CalibratesZeroAndSpan()
        {
            var form = m_rig.Show(new FactoryCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, 1));
            Next(form, 1);
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "100";
            Next(form, 2);
            Rig.Click(Rig.Field<Button>(form, "calibrateZeroButton"));
            Assert.Equal("SC1.CALTYPE=SINGLE", m_rig.Ask("SC1.CALTYPE"));
            Next(form, 3);
            // The span page stays at 3 until the span is calibrated; afterwards Next goes straight
            // to 6.
            Next(form, 3);
            m_rig.Load(25);
            Rig.Click(Rig.Field<Button>(form, "calibrateSpanButton"));
            Assert.Equal("SC1.WVAL=100", m_rig.Ask("SC1.WVAL"));
            Next(form, 6);
            AssertFinished(form, "Multi-point calibration completed successfully.");
        }

        [Fact]
        public void SingleCellWizard_SpanOnlyInACommaDecimalCulture_SendsTheWeightWithAPoint()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var form = m_rig.Show(new FactoryCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, 1));
                Rig.Field<RadioButton>(form, "spanOnlyCalibrationButton").Checked = true;
                Next(form, 1);
                Rig.Field<TextBox>(form, "testWeightAmount").Text = "100,5";
                // Span only skips the zero page, going from 1 to 3.
                Next(form, 3);
                m_rig.Load(25);
                Rig.Click(Rig.Field<Button>(form, "calibrateSpanButton"));
                // Typed as 100,5 in de-DE, the weight reaches the box as 100.5.
                Assert.Equal("SC1.WVAL=100.5", m_rig.Ask("SC1.WVAL"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CornerMatchWizard_MeasuresEachCornerNormalizesAndSpans()
        {
            var form = m_rig.Show(new CalMatchCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, m_rig.Settings, 1));
            Next(form, 1);
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "100";
            Next(form, 2);
            Rig.Click(Rig.Field<Button>(form, "calibrateZeroButton"));
            Assert.Equal("SC1.CALTYPE=CORNERMATCH", m_rig.Ask("SC1.CALTYPE"));
            Next(form, 3);
            for (int corner = 1; corner <= 4; corner++)
            {
                // Each corner's Next stays on page 3, since the corners are not all measured yet.
                Next(form, 3);
                // Only the corner's own cell gets a load of 100 and the other three get 0; for
                // corner 2 that is LC1=0, LC2=100, LC3=0, LC4=0.
                for (int cell = 1; cell <= 4; cell++) m_rig.Ask("LC" + cell + ".LOAD=" + (cell == corner ? "100" : "0"));
                Rig.Click(Rig.Field<Button>(Rig.Field<CalMatchControl>(form, "lcmCalMatchControl" + corner), "measureButton"));
            }
            // After all four corners, LC4.TRIM has a value rather than the ?? reply.
            Assert.NotEqual("??", m_rig.Ask("LC4.TRIM"));
            Next(form, 4);
            m_rig.Load(25);
            Rig.Click(Rig.Field<Button>(form, "calibrateSpanButton"));
            Next(form, 7);
            AssertFinished(form, "Corner match calibration completed successfully.");
        }

        [Fact]
        public void SectionMatchWizard_MeasuresEachSection_AndTheReZeroPageWaitsForReZero()
        {
            var form = m_rig.Show(new SectionCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, m_rig.Settings, 1));
            Rig.Field<CheckBox>(form, "usingChainsCheckBox").Checked = true;
            Next(form, 1);
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "100";
            Next(form, 2);
            Rig.Click(Rig.Field<Button>(form, "calibrateZeroButton"));
            Assert.Equal("SC1.CALTYPE=SECMATCH", m_rig.Ask("SC1.CALTYPE"));
            Next(form, 3);
            for (int section = 1; section <= 2; section++)
            {
                Next(form, 3);
                // (cell + 1) / 2 puts cells 1 and 2 in section 1 and cells 3 and 4 in section 2;
                // the section being measured gets 50 per cell and the other gets 0.
                for (int cell = 1; cell <= 4; cell++) m_rig.Ask("LC" + cell + ".LOAD=" + ((cell + 1) / 2 == section ? "50" : "0"));
                Rig.Click(Rig.Field<Button>(Rig.Field<SectionCalibrationControl>(form, "sectionCalibrationControl" + section), "measureButton"));
            }
            Next(form, 4);
            m_rig.Load(25);
            Rig.Click(Rig.Field<Button>(form, "calibrateSpanButton"));
            Next(form, 6);
            m_rig.Load(0);
            // With the load back at 0, the re-zero page still stays at 6 until rezeroButton is
            // pressed.
            Next(form, 6);
            Rig.Click(Rig.Field<Button>(form, "rezeroButton"));
            Next(form, 7);
            AssertFinished(form, "Corner match calibration completed successfully.");
        }

        [Fact]
        public void TemporaryZeroWizard_CalibratesAndOnFinishRecordsAndMovesTheDueDate()
        {
            // Unlike the others, this wizard takes the test weight on its first page and its span
            // on page 2.
            var form = m_rig.Show(new TemporaryZeroCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, 1));
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "100";
            Next(form, 1);
            // The zero page holds at 1 until calibrateZeroButton is pressed.
            Next(form, 1);
            Rig.Click(Rig.Field<Button>(form, "calibrateZeroButton"));
            Next(form, 2);
            m_rig.Load(25);
            Rig.Click(Rig.Field<Button>(form, "calibrateSpanButton"));
            // Temporary calibration uses the SC1.T keys, here SC1.T.WVAL.
            Assert.Equal("SC1.T.WVAL=100", m_rig.Ask("SC1.T.WVAL"));
            Next(form, 3);
            AssertFinished(form, "Temporary zero calibration successful.");
        }

        [Fact]
        public void TemporaryZeroWizard_CancelAfterTheZeroWithNoOffsetRead_LeavesTheOffsetAsTheZeroSetIt()
        {
            var form = m_rig.Show(new TemporaryZeroCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, 1));
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "100";
            Next(form, 1);
            Rig.Click(Rig.Field<Button>(form, "calibrateZeroButton"));
            // This is the offset right after the zero; after Cancel it must be unchanged.
            string zeroed = m_rig.Ask("SC1.T.CZ");

            // The answer is set up before the Cancel press that shows the Confirm Cancel box.
            Rig.AnswerMessageBox("Confirm Cancel", DialogResult.Yes);
            Press(form, "cancelButton");
            Assert.True(form.IsDisposed, "Cancel answered Yes left the wizard open");
            Assert.Equal(zeroed, m_rig.Ask("SC1.T.CZ"));
        }

        [Fact]
        public void SingleCellWizard_CancelAfterTheZeroAsksAndPutsTheOldCalibrationBack()
        {
            // Sets a known span weight of 100, which the span below replaces with 80 and Cancel
            // must restore.
            m_rig.Ask("SC1.WVAL=100");
            var form = m_rig.Show(new FactoryCalibrationWizard(m_rig.CalibrationSettings, m_rig.Security, m_rig.Link, 1));
            Next(form, 1);
            Rig.Field<TextBox>(form, "testWeightAmount").Text = "80";
            Next(form, 2);
            Rig.Click(Rig.Field<Button>(form, "calibrateZeroButton"));
            Next(form, 3);
            m_rig.Load(20);
            Rig.Click(Rig.Field<Button>(form, "calibrateSpanButton"));
            // The span has written the new weight of 80 before Cancel.
            Assert.Equal("SC1.WVAL=80", m_rig.Ask("SC1.WVAL"));

            Rig.AnswerMessageBox("Confirm Cancel", DialogResult.No);
            Press(form, "cancelButton");
            // Answering No keeps the wizard open.
            Assert.False(form.IsDisposed, "Cancel answered No closed the wizard");
            Rig.AnswerMessageBox("Confirm Cancel", DialogResult.Yes);
            Press(form, "cancelButton");
            Assert.True(form.IsDisposed, "Cancel answered Yes left the wizard open");
            Assert.Equal("SC1.WVAL=100", m_rig.Ask("SC1.WVAL"));
            // A cancelled wizard writes no audit entry.
            Assert.Empty(m_rig.Audit.Entries);
        }
    }
}
