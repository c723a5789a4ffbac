using UnityEngine;

namespace com.game.Public.Hud
{
    /// <summary>
    /// One floating text above a character (damage, heal, gold): a label showing the item's value
    /// from its start position, rising for totalShowTime seconds, after which it goes back to
    /// HeadInfoItemPool.
    /// </summary>
    public class HeadInfoItem : MonoBehaviour
    {
        private const float RiseSpeed = 1f;

        public HeadInfoItemType Type;
        public string baseVal;

        private UILabel label;
        private float endTime;

        public void SetValue(HeadInfoItemVO vo)
        {
            if (label == null)
            {
                label = gameObject.GetComponent<UILabel>() ?? gameObject.AddComponent<UILabel>();
            }
            Type = vo.type;
            baseVal = vo.baseVal;
            label.text = vo.value;
            label.fontSize = vo.labelSize;
            transform.position = vo.startPosition;
            endTime = Time.time + vo.totalShowTime;
            gameObject.SetActive(true);
        }

        private void Update()
        {
            if (Time.time >= endTime)
            {
                Dispose();
                return;
            }
            transform.position += Vector3.up * (RiseSpeed * Time.deltaTime);
        }

        public void Dispose()
        {
            gameObject.SetActive(false);
            HeadInfoItemPool.Instance.Recycle(this);
        }
    }
}
