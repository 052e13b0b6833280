using UnityEngine;
using ApplicationCore.CustomMonoBehaviours;
using Interfaces;

namespace Enemies {
	/// <summary>
	/// Base for enemy parts. BaseEnemy is set only in Init, so overrides must call base.Init before
	/// using it.
	/// </summary>
	[RequireComponent(typeof(BaseEnemy))]
    public abstract class EnemyController : CustomMonoBehaviour, IControllable
    {
        /// <summary>
        /// Thực thể quản lý toàn bộ thông tin enemy quái
        /// </summary>
        private BaseEnemy baseEnemy;
        protected BaseEnemy BaseEnemy
        {
            get { return baseEnemy; }
            set { baseEnemy = value; }
        }

        /// <summary>
        /// Ngăn chặn logic khi enemy deactive 
        /// </summary>
        protected bool disabled;

        #region IEnemyController Implementation
        public virtual void Activate()
        {
            // Only Activate clears disabled.
            disabled = false;
        }

        public virtual void Deactivate()
        {

        }

        /// <summary>
        /// Hàm Khởi tạo enemy
        /// </summary>
        public virtual void Init()
        {
            // lấy ra component BaseEnemy
            baseEnemy = GetComponent<BaseEnemy>();

            if (null == baseEnemy)
            {
                Debug.LogError("Cannot find BaseEnemy component!");
            }
        }
        #endregion
    }
}
