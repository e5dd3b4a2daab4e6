/*
 * Unlocks club-level achievements through the social service, both on demand and in response to
 * events. Init subscribes under the class name to club-level repository events and resume events,
 * then unlocks every threshold already reached. After that, a club-level change unlocks the
 * achievement for exactly the new level, and each resume repeats the full threshold sweep. The
 * club level is read fresh from the repository each time, so the class keeps no state of its own.
 */
namespace Evmefen.Prilaza.Application
{
	using Evmefen.Prilaza.Domain.Repositories;
	using Evmefen.Prilaza.Domain.Repositories.Contracts;
	using Evmefen.Framework.Application;
	using Evmefen.Framework.Platform.EventSystem;
	using Evmefen.Framework.Platform.SocialMedia;
	using Evmefen.Shared.Enums;
	using Evmefen.Shared.InversionOfControl;
	public class AchievementWorkflow : BaseWorkflow
	{
		#region constructors


		#endregion constructors

		#region public properties

		/// <summary>
		/// Resolved from the container on every access rather than held in a field.
		/// </summary>
		private ISocialPrilaza Social
		{
			get
			{
				return IoC.Get<ISocialPrilaza>();
			}
		}

		#endregion public properties

		#region public methods

		public override void Init()
		{
			base.Init();
			IoC.Get<Evmefen.Shared.PublishSubscribe.IPublishSubscribe>().Subscribe<ClublevelRepositoryEvents>(this.GetType().Name, this.HandleAchievementEvents);
			IoC.Get<Evmefen.Shared.PublishSubscribe.IPublishSubscribe>().Subscribe<ResumeEvents>(this.GetType().Name, this.HandleResumeEvents);
			//Bisher erledigte Achievements freischalten an anfang zum teil doppelt, da der Event gefired wird
			this.UnlockPastAchvievements();
		}
	    /// <summary>
	    /// The checks are cumulative: a club level of 12 passes the 2, 5 and 10 checks and unlocks
	    /// those three achievements, while a level below 2 unlocks none.
	    /// </summary>
	    public void UnlockPastAchvievements() {
	        int clublevel = IoC.Get<IClublevelRepository>().Get();
	        if (clublevel >= 2)
	        {
	            Social.UnlockAchievement(Achievements.ClublevelReached2);
	        }

	        if (clublevel >= 5)
	        {
	            Social.UnlockAchievement(Achievements.ClublevelReached5);
	        }

	        if (clublevel >= 10)
	        {
	            Social.UnlockAchievement(Achievements.ClublevelReached10);
	        }

	        if (clublevel >= 15)
	        {
	            Social.UnlockAchievement(Achievements.ClublevelReached15);
	        }

	        if (clublevel >= 20)
	        {
	            Social.UnlockAchievement(Achievements.ClublevelReached20);
	        }
	    }

		#endregion public methods

		#region protected methods

		#endregion protected methods

		#region private methods

		private void HandleAchievementEvents(ClublevelRepositoryEvents events)
		{
		    if (events != ClublevelRepositoryEvents.ClublevelChanged)
		    {
		        return;
		    }

		    // Only an exact match unlocks anything: a change to level 10 unlocks the level-10
		    // achievement, while a change to 12 unlocks nothing and leaves earlier thresholds to
		    // UnlockPastAchvievements.
		    switch (IoC.Get<IClublevelRepository>().Get())
		    {

		        case 2:
		            Social.UnlockAchievement(Achievements.ClublevelReached2);
		            break;

		        case 5:
		            Social.UnlockAchievement(Achievements.ClublevelReached5);
		            break;

		        case 10:
		            Social.UnlockAchievement(Achievements.ClublevelReached10);
		            break;

		        case 15:
		            Social.UnlockAchievement(Achievements.ClublevelReached15);
		            break;

		        case 20:
		            Social.UnlockAchievement(Achievements.ClublevelReached20);
		            break;

		    }

		}

	    private void HandleResumeEvents(ResumeEvents events)
	    {
	        if (events != ResumeEvents.OnResume)
	        {
	            return;
	        }
            //Bisher erledigte Achievements freischalten
	        UnlockPastAchvievements();

	    }

		#endregion private methods

	}
}
