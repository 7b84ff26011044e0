using System;
using USHProvider;

// Does WMI's part with the provider, and no more: binds the singleton and enumerates the keyed class.
static class Program
{
    static void Main()
    {
        var properties = Welnelor_USHProperties.Bind();
        foreach (var field in typeof(Welnelor_USHProperties).GetFields())
            Console.WriteLine("{0} = {1}", field.Name, field.GetValue(properties));

        foreach (CVVersionsProvider version in CVVersionsProvider.Enumerate())
            Console.WriteLine("{0} = {1}", version.Name, version.Value);
    }
}
