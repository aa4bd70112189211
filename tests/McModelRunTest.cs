/*
 * Runs shipped sample projects through HySStart.Main, as a program start would, and checks the
 * written .dat records against closed-form values. Each record row holds the time in column 0 and
 * the values after it, and At picks the one row at a given time. Some tests first rewrite a sample
 * or its input file in the test home to probe blank lines, culture, window boundaries, project
 * properties and failing connection checks. Main returns 0 on success and 1 when construction
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommonMP.Start;
using Xunit;

namespace CommonMP.Tests
{
   /// <summary>Each model of the three libraries run in a shipped sample project, as the start runs it.</summary>
   public class McModelRunTest
   {
      /// <summary>
      /// Single throws when no row or more than one row has this time, so every time asserted must
      /// appear exactly once; times are compared with exact double equality.
      /// </summary>
      static double At(List<double[]> csRec, double dTime, int iCol = 1)
      {
         return csRec.Single(r => r[0] == dTime)[iCol];
      }

      [Fact]
      public void HydrographDivisionAndComparisonGiveTheirFormulas()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/ToolSample.xml" }));
            List<double[]> csFlood = csHome.Records("ModelSample/FloodOut.dat");
            List<double[]> csDivision = csHome.Records("ModelSample/DivisionOut.dat");
            List<double[]> csDiff = csHome.Records("ModelSample/CompareOut(0).dat");
            List<double[]> csRatio = csHome.Records("ModelSample/CompareOut(1).dat");
            // Q = Qb + (Qp - Qb) (tau e^(1 - tau))^Cp, tau = elapsed / Tpeak, with 200, 2000, 10 h and 10
            Func<double, double> Q = t => 200 + 1800 * Math.Pow(t / 36000 * Math.Exp(1 - t / 36000), 10);
            foreach (double dT in new[] { 7200.0, 36000.0, 50400.0 })
            {
               // Compared to nine decimal places; at 36000 s tau is 1, so Q is the peak value
               // 2000.
               Assert.Equal(Q(dT), At(csFlood, dT), 9);
            }
            // Y = min(0.5 X + 0, cap 600, X) of the inflow at the step's start
            Assert.Equal(0.5 * Q(18000), At(csDivision, 21600), 9);
            // At 32400 s tau is 0.9 and Q is about 1906, so half is about 953, which the cap of
            // 600 cuts to 600.
            Assert.Equal(600.0, At(csDivision, 36000));
            // Input1 - Input2 and Input1 / Input2 of the division's two outputs at the step's start
            double dX = Q(25200), dY = 600;
            Assert.Equal(dY - (dX - dY), At(csDiff, 32400), 9);
            Assert.Equal(dY / (dX - dY), At(csRatio, 32400), 9);
         }
      }

      [Fact]
      public void FileInputsFeedTheJointPointAndTheGridMean()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/JointSample.xml" }));
            List<double[]> csJoint = csHome.Records("ModelSample/JointOut.dat");
            // the average of each 3-hour window of hourly values, held until the next window closes
            Assert.Equal((5 + 10 + 20) / 3.0, At(csJoint, 10800), 9);
            Assert.Equal((40 + 80 + 60) / 3.0, At(csJoint, 21600), 9);
            Assert.Equal((40 + 80 + 60) / 3.0, At(csJoint, 25200), 9);
            // At 3600 s no 3-hour window has closed yet, so the output is still 0.
            Assert.Equal(0.0, At(csJoint, 3600));

            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/MatrixSample.xml" }));
            List<double[]> csMean = csHome.Records("ModelSample/MatrixOut.dat");
            Assert.Equal(new[] { 3600.0, 7200.0, 10800.0 }, csMean.Select(r => r[0]));
            // Three hourly rows with grid means 2, 3 and 1.
            Assert.Equal(new[] { 2.0, 3.0, 1.0 }, csMean.Select(r => r[1]));
         }
      }

      [Fact]
      public void FileInputSkipsEmptyLines()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // Inserts a blank line before the "3600 10" record and two blank lines at the end; the
            // result must not change.
            csHome.Write("ModelSample/HourlySample.dat", csHome.Read("ModelSample/HourlySample.dat").Replace("3600 10", "\n3600 10") + "\n\n");
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/JointSample.xml" }));
            Assert.Equal((5 + 10 + 20) / 3.0, At(csHome.Records("ModelSample/JointOut.dat"), 10800), 9);
         }
      }

      [Fact]
      public void FileInputReadsDottedDecimalsUnderACommaCulture()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            CultureInfo csOld = CultureInfo.DefaultThreadCurrentCulture;
            // Unlike CurrentCulture, the default culture is not limited to this thread, so the
            // whole run parses under a comma culture.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
               // The 3600 s inflow becomes 10.5, written with a dot, so the window mean shows
               // whether the decimal part was read.
               csHome.Write("ModelSample/HourlySample.dat", csHome.Read("ModelSample/HourlySample.dat").Replace("3600 10", "3600 10.5"));
               Assert.Equal(0, HySStart.Main(new[] { "ModelSample/JointSample.xml" }));
            }
            finally
            {
               CultureInfo.DefaultThreadCurrentCulture = csOld;
            }
            // the output is written in the machine's culture
            csHome.Write("ModelSample/JointOut.dat", csHome.Read("ModelSample/JointOut.dat").Replace(',', '.'));
            Assert.Equal((5 + 10.5 + 20) / 3.0, At(csHome.Records("ModelSample/JointOut.dat"), 10800), 9);
         }
      }

      [Fact]
      public void AStepCrossingTheJointWindowBoundaryIsSplitAtTheBoundary()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // Forty records of value 6, one every 600 s, from 0 s to 23400 s.
            csHome.Write("ModelSample/Const6.dat", string.Join("\n", Enumerable.Range(0, 40).Select(i => (i * 600) + " 6")));
            // Changes the window to 1000 s, the steps to 600 s and the goal to 12000 s, which
            // gives 12000 / 600 = 20 output rows. The 600 s steps do not fit evenly into the 1000
            // s windows.
            csHome.Write("Window.xml", csHome.Read("ModelSample/JointSample.xml").Replace("HourlySample.dat", "Const6.dat")
               .Replace("Value=\"10800\"", "Value=\"1000\"").Replace("Value=\"3600\"", "Value=\"600\"")
               .Replace("DeltaTime=\"3600\"", "DeltaTime=\"600\"").Replace("GoalTime=\"43200\"", "GoalTime=\"12000\""));
            Assert.Equal(0, HySStart.Main(new[] { "Window.xml" }));
            // 600 s steps into 1000 s windows: each window's mean of a constant 6 is 6
            List<double[]> csJoint = csHome.Records("ModelSample/JointOut.dat");
            Assert.Equal(20, csJoint.Count);
            // The first row, at 600 s, is left out because no window has closed by then.
            Assert.All(csJoint.Skip(1), r => Assert.Equal(6.0, r[1], 9));
         }
      }

      [Fact]
      public void PropertiesSetInAProjectChangeTheOutput()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // Doubles the reservoir's m_k to 7200, and adds a rise limit of 1 to the element just
            // before Output, the dam, by matching its TIME_STEP line and closing tags.
            csHome.Write("Slow.xml", csHome.Read("ModelSample/SampleProject.xml")
               .Replace("<Info Key=\"m_k\" Value=\"3600\" />", "<Info Key=\"m_k\" Value=\"7200\" />")
               .Replace("<Info Key=\"TIME_STEP\" Value=\"600\" />\n    </Property>\n  </Element>\n  <Element ID=\"Output\"",
                        "<Info Key=\"TIME_STEP\" Value=\"600\" />\n      <Info Key=\"mQmaxChangeRate\" Value=\"1\" />\n    </Property>\n  </Element>\n  <Element ID=\"Output\""));
            Assert.Equal(0, HySStart.Main(new[] { "Slow.xml" }));
            List<double[]> csRec = csHome.Records("ModelSample/SampleOut.dat");
            // the dam passes on, a step later, the reservoir's initial outflow S / k = 36000 / 7200 and then its first
            // step with k 7200 and inflow 10 at 0 s and 10 + 40 * 600 / 3600 at 600 s; it may rise by 1 m3/s a step at most
            double dS = ((10 + 10 + 40 * 600 / 3600.0) / 2 + 36000 * (1 / 600.0 - 1 / 14400.0)) / (1 / 600.0 + 1 / 14400.0);
            Assert.Equal(5.0, At(csRec, 600), 9);
            Assert.Equal(dS / 7200, At(csRec, 1200), 9);
            for (int i = 1; i < csRec.Count; i++)
            {
               Assert.True(csRec[i][1] - csRec[i - 1][1] <= 1.0 + 1e-9);
            }
            // The last step rises by exactly 1, so the limit is still in force at the end of the
            // run.
            Assert.Equal(1.0, csRec.Last()[1] - csRec[csRec.Count - 2][1], 9);
         }
      }

      [Fact]
      public void AFailedConnectionCheckStopsTheConstructionWithItsMessage()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            string sTool = csHome.Read("ModelSample/ToolSample.xml");
            string sEnd = "</Project>";
            // Third.xml feeds a second connection into Compare's Input1, which is already fed;
            // Input.xml adds a generator whose connection goes into Flood, which takes no input;
            // NoInput.xml drops connection C4. Each must stop with 1 and its own logged message.
            csHome.Write("Third.xml", sTool.Replace(sEnd, "<Connection ID=\"C7\" UpperElement=\"Flood\" SendPattern=\"BottomOut\" LowerElement=\"Compare\" ReceivePattern=\"Input1\" TranInfoKind=\"SINGLE_CELL_SERIAL\" />" + sEnd));
            csHome.Write("Input.xml", sTool.Replace(sEnd, "<Element ID=\"Flood2\" LibraryID=\"PridaVia.Tool.Factory\" ModelKind=\"PridaVia.GenerateData\" />"
               + "<Connection ID=\"C7\" UpperElement=\"Flood2\" SendPattern=\"BottomOut\" LowerElement=\"Flood\" ReceivePattern=\"ANY\" TranInfoKind=\"SINGLE_CELL_SERIAL\" />" + sEnd));
            csHome.Write("NoInput.xml", string.Join("\n", sTool.Split('\n').Where(s => !s.Contains("ID=\"C4\""))));
            Assert.Equal(1, HySStart.Main(new[] { "Third.xml" }));
            Assert.Contains("[Input1] receive connects are too many.", csHome.Log);
            Assert.Equal(1, HySStart.Main(new[] { "Input.xml" }));
            Assert.Contains("Cannot receive data.", csHome.Log);
            Assert.Equal(1, HySStart.Main(new[] { "NoInput.xml" }));
            Assert.Contains("No Receive Port", csHome.Log);
         }
      }
   }
}
