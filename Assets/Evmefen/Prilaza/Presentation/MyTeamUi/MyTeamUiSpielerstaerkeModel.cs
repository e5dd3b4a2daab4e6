/*
 * Holds strength breakdown entries in a list that starts empty, not null.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiSpielerstaerkeModel
    {
        public List<MyTeamUiSpielerstaerkeData> SpielerstaerkeData;

        public MyTeamUiSpielerstaerkeModel()
        {
            SpielerstaerkeData = new List<MyTeamUiSpielerstaerkeData>();
        }
    }
}
