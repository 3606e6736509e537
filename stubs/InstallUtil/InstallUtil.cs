// Stand-in for the .NET Framework's InstallUtil.exe, which runs the [RunInstaller(true)] Installer
// classes of an assembly. Mono 6.8's installutil.exe cannot do it for a custom action: it refuses
// /name=value parameters, hands the installers no InstallContext, and runs Install for /u as well.
// Use: InstallUtil [/u] [/name=value ...] assembly
// Install gives each installer the parameters, installs and commits (rolls back on an error) and keeps
// the saved state in assembly.InstallState; /u uninstalls with that state (null when there is none).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

class InstallUtil
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("Use: InstallUtil [/u] [/name=value ...] assembly");
            return 1;
        }
        bool uninstall = false;
        InstallContext context = new InstallContext();
        // The Framework tool's own options are not acted on here: /LogFile=... only becomes a
        // context parameter, and /ShowCallStack is ignored.
        for (int i = 0; i < args.Length - 1; i++)
        {
            string option = args[i].TrimStart('/', '-');
            int equals = option.IndexOf('=');
            if (equals > 0)
                context.Parameters[option.Substring(0, equals)] = option.Substring(equals + 1);
            else if (option == "u" || option == "uninstall")
                uninstall = true;
        }
        string assemblyPath = Path.GetFullPath(args[args.Length - 1]);
        string statePath = Path.ChangeExtension(assemblyPath, ".InstallState");
        List<Installer> installers = new List<Installer>();
        foreach (Type type in Assembly.LoadFrom(assemblyPath).GetTypes())
        {
            RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
            if (typeof(Installer).IsAssignableFrom(type) && run != null && run.RunInstaller)
            {
                Installer installer = (Installer)Activator.CreateInstance(type);
                installer.Context = context;
                installers.Add(installer);
            }
        }
        BinaryFormatter formatter = new BinaryFormatter();
        try
        {
            return uninstall ? Uninstall(installers, statePath, formatter) : Install(installers, statePath, formatter);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            return 1;
        }
    }

    static int Install(List<Installer> installers, string statePath, BinaryFormatter formatter)
    {
        Hashtable states = new Hashtable();
        try
        {
            foreach (Installer installer in installers)
            {
                // Unlike the .NET Framework tool, this stub writes no InstallLog file, so progress
                // and errors go only to the console.
                Console.WriteLine("Installing " + installer.GetType().FullName);
                states[installer.GetType().FullName] = new Hashtable();
                installer.Install((IDictionary)states[installer.GetType().FullName]);
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            foreach (Installer installer in installers)
            {
                if (states.ContainsKey(installer.GetType().FullName))
                    installer.Rollback((IDictionary)states[installer.GetType().FullName]);
            }
            Console.Error.WriteLine("Rolled back.");
            return 1;
        }
        foreach (Installer installer in installers)
            installer.Commit((IDictionary)states[installer.GetType().FullName]);
        using (FileStream stream = File.Create(statePath))
            formatter.Serialize(stream, states);
        Console.WriteLine("Installed.");
        return 0;
    }

    static int Uninstall(List<Installer> installers, string statePath, BinaryFormatter formatter)
    {
        Hashtable states = null;
        if (File.Exists(statePath))
        {
            using (FileStream stream = File.OpenRead(statePath))
                states = (Hashtable)formatter.Deserialize(stream);
        }
        for (int i = installers.Count - 1; i >= 0; i--)
        {
            Console.WriteLine("Uninstalling " + installers[i].GetType().FullName);
            installers[i].Uninstall(states == null ? null : (IDictionary)states[installers[i].GetType().FullName]);
        }
        File.Delete(statePath);
        Console.WriteLine("Uninstalled.");
        return 0;
    }
}
