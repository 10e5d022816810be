// Stand-in for iText 7: namespaces that PELVOZA's report pages import but take nothing from.
// They are declared so that the using directives compile; they hold no types.
namespace iText.Kernel.Events
{
}

namespace iText.Kernel.Pdf.Action
{
}
