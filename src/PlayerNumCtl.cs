using UnityEngine;

    public class PlayerNumCtl : MonoBehaviour
    {
        public TextMesh _TextMesh;

        // Use this for initialization
        void Start()
        {


        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 设置飞机数量
        /// </summary>
        /// <param name="num"></param>
        public void SetNum(int num)
        {
            if (_TextMesh != null)
            {
                _TextMesh.text = num.ToString();
            }
        }

        public void SetWorldPos(Vector3 pos)
        {
            // Keeps the current depth, so only x and y follow the given position.
            pos.z = transform.position.z;
            transform.position = pos;
        }

        public void SetScale(float scale)
        {
            transform.localScale = new Vector3(scale, scale, scale);
        }
    }
