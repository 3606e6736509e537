// Part of the XSP4 stand-in (see XspTls.cs): writes a copy of xsp4.exe with its references to
// Mono.Security.Protocol.Tls.* pointed at the XspTls assembly.
using System;
using System.Linq;
using Mono.Cecil;

class PatchXsp
{
    static void Main(string[] args)
    {
        ModuleDefinition module = ModuleDefinition.ReadModule(args[0]);
        var tls = new AssemblyNameReference("XspTls", new Version(1, 0, 0, 0));
        module.AssemblyReferences.Add(tls);
        foreach (TypeReference type in module.GetTypeReferences().Where(t => t.Namespace == "Mono.Security.Protocol.Tls"))
        {
            type.Scope = tls;
        }
        module.Assembly.Name.PublicKey = null;
        module.Attributes &= ~ModuleAttributes.StrongNameSigned;
        module.Write(args[1]);
    }
}
