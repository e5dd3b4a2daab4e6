/*
 * An empty MonoBehaviour with no behaviour of its own.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public class LigaSpielPlanView : MonoBehaviour
	{
	}
}
