using System;
using UnityEngine;

namespace AI
{
    /// <summary>An enemy's or minion's brain, each frame. (Comes with the gameplay issue.)</summary>
    public class DecisionMakingComponent : MonoBehaviour
    {
        private void Update()
        {
            throw new NotImplementedException();
        }
    }
}
