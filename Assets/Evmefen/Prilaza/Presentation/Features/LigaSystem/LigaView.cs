/*
 * Declares the league view as a BaseView subclass with no members of its own.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class LigaView : BaseView
    {
    }
}
