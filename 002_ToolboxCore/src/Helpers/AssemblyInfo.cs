namespace Toolbox.Core.Helpers
{
  using System;
  using System.Diagnostics;
  using System.IO;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Security.Permissions;
  using System.Text;

  using Toolbox.Core.Interfaces;

  public class AssemblyInfo : MarshalByRefObject
  {
    private readonly Assembly _assembly;

    public AssemblyInfo(Assembly assembly)
    {
      _assembly = assembly;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetCurrentMethod()
    {
      var st = new StackTrace();
      var sf = st.GetFrame(1);

      return sf.GetMethod().Name;
    }

    /// <summary>
    /// Gets the Assembly directory.
    /// </summary>
    public string AssemblyDirectory
    {
      get
      {
        UriBuilder uri = new UriBuilder(_assembly.CodeBase);
        return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
      }
    }

    /// <summary>
    /// Gets the location of the assembly.
    /// </summary>
    public string AssemblyPath
    {
      get
      {
        var uri = new UriBuilder(_assembly.CodeBase);
        return Path.GetFullPath(Uri.UnescapeDataString(uri.Path));
      }
    }

    /// <summary>
    /// Gets the Assembly name.
    /// </summary>
    public string AssemblyName
    {
      get
      {
        UriBuilder uri = new UriBuilder(_assembly.CodeBase);
        return Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(uri.Path));
      }
    }

    /// <summary>
    /// Gets the Assembly version.
    /// </summary>
    public Version AssemblyVersion
    {
      get
      {
        return _assembly.GetName().Version;
      }
    }

    /// <summary>
    /// Gets the Assembly and Referenced Assemblies versions, for logging.
    /// </summary>
    public string AssemblyVersions
    {
      get
      {
        var sb = new StringBuilder("\n");
        sb.AppendLine($"\tName: {_assembly.GetName().Name} - Version: {_assembly.GetName().Version}");
        sb.AppendLine("\tReferenced Assemblies:");
        foreach (var ref_assembly in _assembly.GetReferencedAssemblies())
        {
          sb.AppendLine($"\t\tName: {ref_assembly.Name} - Version: {ref_assembly.Version}");
        }

        return sb.ToString();
      }
    }

    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
    public override object InitializeLifetimeService()
    {
      // Never expire this object independently.
      return null;
    }
  }
}
