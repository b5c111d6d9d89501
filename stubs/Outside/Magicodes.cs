// Stand-in for the Magicodes importer/exporter package (not served here): only the header attributes the models use.
namespace Magicodes.ExporterAndImporter.Core
{
    public class ImporterHeader : Attribute
    {
        public string Name { get; set; }

        public bool IsIgnore { get; set; }
    }

    public class ExporterHeader : Attribute
    {
        public string DisplayName { get; set; }
    }
}
