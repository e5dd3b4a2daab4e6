/*
 * Displays one participating player. Init picks the team background, shows the strength (base plus
 * bonus, at least 1), colours it by the bonus sign and sets the cached avatar texture. Each frame,
 * Update turns the ball anchor to face along the player's recent movement and then records the
 * position for the next frame.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht
{
    public class SpielzugAkteur : BaseView
    {
        public Transform AvatarParent;
        public Text StaerkeText;
        public Outline StaerkeOutline;
        public Shadow StaerkeShadow;
        public Image TeamBgImage;
        public Sprite HeimTeamSprite;
        public Sprite AuswaertsTeamSprite;
        public Transform BallAnchorTransform;
        public UICircle AvatarPlane;
        public float RotationSpeed = 5;

        private Vector3 posLastFrame;
        private int initialStaerke;
        private int lastStaerke;

        public void Init(SpielberichtFussballspielerWrapper fussballSpieler, bool isHeimTeam)
        {
            TeamBgImage.sprite = isHeimTeam ? HeimTeamSprite : AuswaertsTeamSprite;

            // Example: a strength of 3 with a bonus of -5 gives -2, and Mathf.Max then displays 1.
            initialStaerke = fussballSpieler.Entity.Spielerstaerke + fussballSpieler.StaerkeBonus;
            initialStaerke = Mathf.Max(1, initialStaerke);

            StaerkeText.text = initialStaerke.ToString();

            // A negative bonus uses the malus colours and a positive bonus the buffed colours,
            // both with the outline enabled. A zero bonus uses normal colours with the outline
            // off.
            if (fussballSpieler.StaerkeBonus < 0)
            {
                StaerkeText.color = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtMalusText;
                StaerkeOutline.enabled = true;
                StaerkeOutline.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtMalusOutline;
                StaerkeShadow.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtMalusShadow;
            }
            else if (fussballSpieler.StaerkeBonus > 0)
            {
                StaerkeText.color = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtBuffedText;
                StaerkeOutline.enabled = true;
                StaerkeOutline.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtBuffedOutline;
                StaerkeShadow.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtBuffedShadow;
            }
            else
            {
                StaerkeText.color = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtNormalText;
                StaerkeOutline.enabled = false;
                StaerkeShadow.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtNormalShadow;
            }

	        // The texture comes from the builder's cache for this entity, so a texture must
	        // already exist there for the avatar to show.
	        var tex = SingletonMonoBehaviour<AvatarSystem.FussballspielerBuilder>.Instance.GetFussballspielerTextureFromCache(fussballSpieler.Entity);
			AvatarPlane.texture = tex;
        }

        void Update()
        {
            RotateTowards();

            // The position is stored after rotating, so the next frame's direction spans exactly
            // one frame of movement.
            posLastFrame = transform.position;
        }

        private void RotateTowards()
        {
            // The vector points from the current position back to the previous one. After the -90
            // degree offset, the anchor's local up axis points toward where the player came from.
            var direction = posLastFrame - transform.position;

            // Movement under 0.1 units per frame keeps the current rotation, so a resting player
            // does not turn.
            if (direction.magnitude < 0.1f) return;

            var angleRad = Mathf.Atan2(direction.y, direction.x);
            var angleDeg = angleRad * Mathf.Rad2Deg;

            var rotation = Quaternion.AngleAxis(angleDeg - 90, Vector3.forward);
            // At 60 fps and speed 5, each frame closes about 8 percent of the remaining angle.
            BallAnchorTransform.rotation = Quaternion.Slerp(BallAnchorTransform.rotation, rotation, Time.deltaTime * RotationSpeed);
        }
    }
}
