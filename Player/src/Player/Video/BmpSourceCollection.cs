using System;
using System.Collections;

namespace Player.Video
{
    /// <summary>
    /// BmpSource를 담고 있는 CollectionBase입니다.<br>
    /// CollectionBase를 상속받아서 구현되었습니다.<br>
    /// </summary>
    public class BmpSourceCollection : CollectionBase
    {
        public bool FULL = false;	//버퍼에 꽉 찬지
        bool enabled = true;
        public BmpSourceCollection()
        {
        }

        /// <summary>
        /// The finalizer disables the collection under the same lock as Add and Remove, so
        /// afterwards Add returns -1 and Remove does nothing.
        /// </summary>
        ~BmpSourceCollection()
        {
            lock(this)
            {
                enabled = false;
                Clear();
            }
        }

        /// <summary>
        /// 이미지를 BmpSource의 형태로 받아서 Collection에 넣습니다.
        /// </summary>
        /// <param name="data">리스트상의 이미지 항목</param>
        public int Add(BmpSource data)
        {
            lock(this)
            {
                // Returns -1 instead of an index once the collection is disabled.
                if(!enabled)
                    return -1;
                return InnerList.Add(data);
            }
        }
        
        /// <summary>
        /// Index로 해당 Collection에 포함된 이미지 객체를 반환
        /// </summary>
        public BmpSource this[int index]
        {
            get
            {
                // An index at or past Count yields null instead of throwing; a negative index
                // still throws from ArrayList.
                if(index >= InnerList.Count)
                    return null;
                else
                    return InnerList[index] as BmpSource;
            }
        }
        
        /// <summary>
        /// 지정된 BmpSource객체를 버퍼에서 제거
        /// </summary>
        /// <param name="data">제거될 BmpSource객체</param>
        public void Remove(BmpSource data)
        {
            lock(this)
            {
                if(!enabled)
                    return;
                // Removes only the first matching entry and does nothing if the item is absent.
                InnerList.Remove(data);
                data = null;
            }
        }

        /// <summary>
        /// 이미지를 지정된 위치에 삽입
        /// </summary>
        /// <param name="index">이미지가 삽입될 위치 인덱스</param>
        /// <param name="data">삽입될 이미지</param>
        public void Insert(int index, BmpSource data)
        {
            InnerList.Insert(index, data);
        }
    }

}
