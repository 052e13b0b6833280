using ApplicationCore.CustomMonoBehaviours;
using Interfaces;

namespace Guns
{
	public abstract class GunHubController : CustomMonoBehaviour, IControllable
	{
		private BaseMainCharacter baseGun;

		protected BaseMainCharacter BaseGun
		{
			get
			{
				return baseGun;
			}
			set
			{
				baseGun = value;
			}
		}

		public virtual void Init()
		{
			this.TrySetComponentVariable(ref baseGun);
		}

		public virtual void Activate()
		{
		}

		public virtual void Deactivate()
		{
		}
	}
}
