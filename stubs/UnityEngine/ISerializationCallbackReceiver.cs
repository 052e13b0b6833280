// Stand-in for UnityEngine.ISerializationCallbackReceiver: JsonUtility calls OnBeforeSerialize before it writes
// an object and OnAfterDeserialize after it has read one, as Unity's serializer does.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
