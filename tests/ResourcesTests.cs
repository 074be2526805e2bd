using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

// Every resource the code loads is embedded under the name it asks for and loads under Mono.
// Parts whose assembly is not built beside the tests yet are left out until it is.
public class ResourcesTests
{
	static readonly string[][] s_aParts = { new[] { "res", "res" }, new[] { "weltedexui", "smm" },
		new[] { "cdr", "smm" }, new[] { "selmerex", "selmerex" }, new[] { "weltedex", "weltedex" } };

	static Assembly load(string sName)
	{
		try { return Assembly.Load(sName); }
		catch (FileNotFoundException) { return null; }
	}

	static string root()
	{
		string s = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(s, "weltedex.slnx"))) s = Path.GetDirectoryName(s.TrimEnd('/'));
		return s;
	}

	// { assembly, base name, key } for every GetObject/GetString/getImage in the code; key null for ApplyResources
	static ArrayList names()
	{
		ArrayList oNames = new ArrayList();
		foreach (string[] aPart in s_aParts)
			foreach (string sFile in Directory.GetFiles(Path.Combine(root(), aPart[0], "src"), "*.cs", SearchOption.AllDirectories))
			{
				string sText = File.ReadAllText(sFile);
				foreach (Match g in Regex.Matches(sText, @"getImage\(""(\w+)""\)"))
					oNames.Add(new[] { "res", "res.Properties.Resources", g.Groups[1].Value });
				Match m = Regex.Match(sText, @"ResourceManager\(\s*(?:typeof\s*\(\s*([\w.]+)\s*\)|""([\w.]+)"")");
				if (!m.Success) continue;
				string sBase = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[1].Value;
				if (sBase.IndexOf('.') < 0) sBase = Regex.Match(sText, @"namespace\s+([\w.]+)").Groups[1].Value + "." + sBase;
				foreach (Match k in Regex.Matches(sText, @"\.(?:GetObject|GetString)\(""([^""]+)"""))
					oNames.Add(new[] { aPart[1], sBase, k.Groups[1].Value });
				if (sText.Contains(".ApplyResources(")) oNames.Add(new[] { aPart[1], sBase, null });
			}
		return oNames;
	}

	[Fact]
	public void EveryResourceTheCodeNamesIsEmbeddedWithItsType()
	{
		ArrayList oMissing = new ArrayList();
		int nChecked = 0;
		foreach (string[] a in names())
		{
			Assembly oAsm = load(a[0]);
			// a form the build leaves out needs no resources
			if (oAsm == null || (!a[1].EndsWith("Properties.Resources") && oAsm.GetType(a[1]) == null)) continue;
			nChecked++;
			try
			{
				ResourceManager oRm = new ResourceManager(a[1], oAsm);
				object o = a[2] == null ? oRm.GetResourceSet(CultureInfo.InvariantCulture, true, true) : oRm.GetObject(a[2]);
				Type t = a[2] == null ? typeof(ResourceSet) : a[2].EndsWith(".ImageStream") ? typeof(ImageListStreamer)
					: a[2].EndsWith(".Icon") ? typeof(Icon) : a[2].EndsWith(".Text") ? typeof(string) : typeof(Image);
				if (!t.IsInstanceOfType(o)) oMissing.Add(a[1] + ": " + a[2]);
			}
			catch (MissingManifestResourceException)
			{
				oMissing.Add(a[1] + " (no resource set)");
			}
		}
		Assert.Empty(oMissing);
		Assert.True(nChecked > 0);
	}

	[Fact]
	public void ImageResourceListsLoadUnderMono()
	{
		res.ImageResource oRes = new res.ImageResource();
		Assert.Equal(30, oRes.imgVideoLayout.Images.Count);
		Assert.Equal(64, oRes.imgS64.Images.Count);
		Assert.Equal(new Size(32, 32), oRes.imgVL3.Images[2].Size);
		Assert.Equal(new Size(1012, 661), res.ImageResource.getImage("login_bg").Size);
	}

	// Builds every window of the console and cdr.exe (runs once smm is built beside the tests): constructors
	// that need more than default arguments may fail for other reasons; only a missing resource fails the test.
	[Fact]
	public void EveryFormOf011And001ConstructsWithoutMissingResource()
	{
		Assembly oAsm = load("smm");
		if (oAsm == null) return;
		Type[] aTypes;
		try { aTypes = oAsm.GetTypes(); }
		catch (ReflectionTypeLoadException e) { aTypes = e.Types; }
		ArrayList oFailed = new ArrayList();
		int nBuilt = 0;
		// a constructor that fails shows its own message box: close every modal window as it comes up
		Timer oCloser = new Timer();
		oCloser.Interval = 100;
		oCloser.Tick += delegate
		{
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f.Modal) f.Close();
		};
		oCloser.Start();
		foreach (Type t in aTypes)
		{
			if (t == null || t.IsAbstract || t.ContainsGenericParameters || !typeof(ContainerControl).IsAssignableFrom(t)) continue;
			ConstructorInfo[] aCtors = t.GetConstructors();
			if (aCtors.Length == 0) continue;
			ParameterInfo[] aParams = aCtors[0].GetParameters();
			object[] aArgs = new object[aParams.Length];
			for (int i = 0; i < aArgs.Length; i++)
				if (aParams[i].ParameterType.IsValueType) aArgs[i] = Activator.CreateInstance(aParams[i].ParameterType);
			try
			{
				int nThreads = System.Diagnostics.Process.GetCurrentProcess().Threads.Count;
				IDisposable oBuilt = (IDisposable)aCtors[0].Invoke(aArgs);
				// a screen's polling thread fails at once on the null server it is given: Mono dies when an abort
				// (the screen's Dispose) meets the NullReferenceException being made, so the thread first reaches its wait
				if (System.Diagnostics.Process.GetCurrentProcess().Threads.Count > nThreads) System.Threading.Thread.Sleep(200);
				oBuilt.Dispose(); nBuilt++;
			}
			catch (Exception e)
			{
				for (Exception x = e; x != null; x = x.InnerException)
					if (x is MissingManifestResourceException)
						oFailed.Add(t.FullName + ": " + x.Message);
			}
		}
		oCloser.Stop();
		Assert.Empty(oFailed);
		Assert.True(nBuilt > 50, nBuilt + " windows built");
	}
}
