/*
 * Base for controllable gun hubs. Init stores a BaseMainCharacter through TrySetComponentVariable,
 * and Activate and Deactivate are empty hooks for subclasses.
 */
using ApplicationCore.CustomMonoBehaviours;
using Interfaces;

namespace Guns
{
	public abstract class GunHubController : CustomMonoBehaviour, IControllable
	{
		private BaseMainCharacter mainCharacter;

		protected BaseMainCharacter MainCharacter
		{
			get
			{
				return mainCharacter;
			}
			set
			{
				mainCharacter = value;
			}
		}

		public virtual void Init()
		{
			this.TrySetComponentVariable(ref mainCharacter);
		}

		public virtual void Activate()
		{
		}

		public virtual void Deactivate()
		{
		}
	}
}
