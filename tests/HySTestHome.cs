using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonMP.Tests
{
   /// <summary>
   /// A temporary home folder laid out like the program's folder: the program's assemblies and
   /// conf\ (copied from the build), made the current directory for the test and removed after it.
   /// </summary>
   public class HySTestHome : IDisposable
   {
      public readonly string m_sHome;
      private readonly string m_sOldDir;
      private readonly StringWriter m_csLog = new StringWriter();
      private readonly TextWriter m_csOldOut;

      public HySTestHome()
      {
         string sBin = AppDomain.CurrentDomain.BaseDirectory;
         m_sHome = Path.Combine(Path.GetTempPath(), "cmp-" + Guid.NewGuid().ToString("N"));
         Directory.CreateDirectory(m_sHome);
         foreach (string sFile in Directory.GetFiles(sBin, "*.dll"))
         {
            File.Copy(sFile, Path.Combine(m_sHome, Path.GetFileName(sFile)));
         }
         foreach (string sDir in new[] { "conf", "ModelSample" })
         {
            Directory.CreateDirectory(Path.Combine(m_sHome, sDir));
            foreach (string sFile in Directory.GetFiles(Path.Combine(sBin, sDir)))
            {
               File.Copy(sFile, Path.Combine(m_sHome, sDir, Path.GetFileName(sFile)));
            }
         }
         m_sOldDir = Directory.GetCurrentDirectory();
         Directory.SetCurrentDirectory(m_sHome);
         m_csOldOut = Console.Out;
         Console.SetOut(m_csLog);
      }

      /// <summary>Writes a file under the home folder.</summary>
      public void Write(string sRelPath, string sText)
      {
         File.WriteAllText(Path.Combine(m_sHome, sRelPath), sText);
      }

      /// <summary>Reads a file under the home folder.</summary>
      public string Read(string sRelPath)
      {
         return File.ReadAllText(Path.Combine(m_sHome, sRelPath));
      }

      /// <summary>The records of an output file under the home folder: time and values.</summary>
      public System.Collections.Generic.List<double[]> Records(string sRelPath)
      {
         return Read(sRelPath).Split('\n').Select(s => s.Trim().TrimStart('\uFEFF')).Where(s => s.Length > 0 && !s.StartsWith("#"))
            .Select(s => s.Split(' ').Select(double.Parse).ToArray()).ToList();
      }

      /// <summary>What the program logged so far.</summary>
      public string Log
      {
         get { return m_csLog.ToString(); }
      }

      public void Dispose()
      {
         Console.SetOut(m_csOldOut);
         Directory.SetCurrentDirectory(m_sOldDir);
         Directory.Delete(m_sHome, true);
      }
   }
}
