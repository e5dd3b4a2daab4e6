/*
 * Editor registrations. These run after the base registrations and bind singleton factories for a
 * Facebook mock, the Android customization and the editor resume handler. Because they are
 * factories, each object is created only when it is first resolved.
 */
using Evmefen.Framework.Platform.SocialMedia;
using Evmefen.Shared;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform.Os;
using Evmefen.Prilaza.Platform.OnResume;

namespace Evmefen.Prilaza.Platform.IoCRegistrations
{
	public class IoCRegistrationEditor : IoCRegistration
	{
		public IoCRegistrationEditor(IIoCRegistrationProvider ioCRegistrationProvider)
			: base(ioCRegistrationProvider)
		{
		}

		public override void Register()
		{
			base.Register();

			IoC.Set<IFacebook>(
				new Func<IFacebook>(() => new FacebookMock()),
				IoCLifespan.Singleton
				);

			IoC.Set<ICustomizationOs>(
				new Func<ICustomizationOs>(() => new CustomizationAndroid()),
				IoCLifespan.Singleton
				);

			IoC.Set<IOnResume>(
				new Func<IOnResume>(() => new OnResumeEditor()),
				IoCLifespan.Singleton
				);
		}
	}
}
