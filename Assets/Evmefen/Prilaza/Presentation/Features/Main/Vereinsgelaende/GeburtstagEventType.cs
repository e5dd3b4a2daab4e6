/*
 * Birthday flow: incoming, claim, claimed, Karriere extension open and submit, Karriere end, and
 * close.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
	public enum GeburtstagEventType
	{
	    IncomingBirthday, BirthdayClaimed, ClaimBirthday, OpenKarriereVerlaengern, SubmitKarriereVerlaengern, KarriereEnde, Close
	}
}
