namespace Dalritor
{
    /// <summary>
    /// The same resources as Dalritor.Properties.Resources, for the files that name them
    /// Dalritor.Resources (or unqualified Resources inside namespace Dalritor).
    /// </summary>
    internal class Resources : Properties.Resources
    {
    }
}

namespace Dalritor.Modules.Vecozo.Properties
{
    /// <summary>
    /// The Vecozo module's resources: the program's own (Dalritor.Properties.Resources).
    /// </summary>
    internal class Resources : Dalritor.Properties.Resources
    {
    }
}
