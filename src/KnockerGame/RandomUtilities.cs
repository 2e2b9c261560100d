using System.Collections.Generic;
using UnityEngine;

namespace KnockerGame
{
    public class RandomUtilities : MonoBehaviour
    {
        /// <summary> Random indexs with
        /// <num> num index for reward </num>
        /// <listLenght> length of list object pretend to be rewards </listLenght>
        /// <defaultIndex> index that default contain gold </defaultIndex>

        public static List<int> GetIndexList(int num, int listLength, int defaultIndex = -1)
        {
            // Picks num indexes from 0 to listLength-1 without repeats until every index is used.
            // After that it draws from the indexes already picked. Example: num 3 and listLength 2
            // give 0, 1, then 0 or 1.
            var indexList = new List<int>(listLength);
            var indexs = new List<int>(num);
            for (int i = 0; i < listLength; i++)
            { 
                indexList.Add(i);
            }

            for (int i = 0; i < num; i++)
            { 
                var index = Random.Range(0, indexList.Count);
                // The range check always holds for a random index. So whenever defaultIndex is not
                // -1, it replaces the first pick, and it must then be below listLength.
                if (i == 0 && defaultIndex != -1 && index >= 0 && index < indexList.Count)
                { 
                    index = defaultIndex;
                }
                indexs.Add(indexList[index]);
                indexList.Remove(indexList[index]);

                if (indexList.Count == 0)
                { 
                    indexList = new List<int>(indexs);
                }
            }
            return indexs;
        }
    }
}
