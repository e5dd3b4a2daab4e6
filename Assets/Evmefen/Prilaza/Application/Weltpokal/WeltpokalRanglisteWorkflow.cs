/*
 * Adds nothing to TabItemWorkflow for the ranking controller except passing the parent workflow id
 * to the base.
 */
using System;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Framework.Application.Tabs;

namespace Evmefen.Prilaza.Application.Weltpokal
{
    public class WeltpokalRanglisteWorkflow : TabItemWorkflow<WeltpokalRanglisteController>
    {
        public WeltpokalRanglisteWorkflow(Guid parentWorkflowId)
            : base(parentWorkflowId)
        {
        }
    }
}
