/*
 * Match-start screen states Overview, MyTeam and Enemy, numbered 0 to 2.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
	public enum SpielStartenState
	{
        Overview,
        MyTeam,
        Enemy
	}
}
