/*
 * Loads tile and tree placements from two binary resources into lists sorted by a spatial id, then
 * spawns and recycles scene objects around a given position. Init must finish before Reset, which
 * finds the "Land" and "Tree" scene objects and builds one object pool per type; CreateLand,
 * CreateTree and TreeVisible need both. Ids interleave the bits of x and y, each quantised over
 * -5000..5000, so nearby points share an id. Creation takes the cell of a point and its eight
 * neighbours, builds what those cells hold that is not yet spawned, and by default recycles
 * objects of every other cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System;
using System.Linq;

namespace data
{
    // 将地图数据读取到内存中
    public class MapData
    {
        /// <summary>
        /// MapData 单实例
        /// </summary>
        private static MapData _instance = null;
        /// <summary>
        /// Created on first access and shared by every caller.
        /// </summary>
        public static MapData Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MapData();
                }

                return _instance;
            }
        }   

        /// <summary>
        /// 地块列表
        /// </summary>
        private List<DataCache> _landList;

        /// <summary>
        /// 树列表
        /// </summary>
        private List<DataCache> _treeList;

        /// <summary>
        /// 地块名字
        /// </summary>
        private Dictionary<short, string> mapNameDict;

        /// <summary>
        /// 地块大小
        /// </summary>
        private Dictionary<short, int> mapSizeDict;

        /// <summary>
        /// 树名字
        /// </summary>
        private Dictionary<short, string> treeNameDict;

        /// <summary>
        /// One pool per type key, rebuilt by Reset; recycled objects go back to the pool whose key
        /// is parsed from their name.
        /// </summary>
        private Dictionary<short, GameObjectPool> treePoolDict;
        private Dictionary<short, GameObjectPool> landPoolDict;

        /// <summary>
        /// Ids quantise coordinates over -MAX_POS*5..MAX_POS*5, that is -5000 to 5000.
        /// </summary>
        private const int MAX_POS = 1000;
        private const int TREE_POOL_SIZE = 5;
        private const int MAP_POOL_SIZE = 3;

        // 游戏对象结构
        private GameObject land;
        private GameObject tree;
        /// <summary>
        /// Spawned objects grouped by cell id; a key being present means that cell has been built
        /// and CreateObject skips it.
        /// </summary>
        private Dictionary<short, HashSet<GameObject>> treeObjectDict;
        private Dictionary<short, HashSet<GameObject>> landObjectDict;

        /// <summary>
        /// 从二进制文件读入地块、树
        /// </summary>
        public IEnumerator Init()
        {
            // Config must come first because parsing "map" needs mapSizeDict to place tiles.
            _initConfig();

            _landList = new List<DataCache>();
            _treeList = new List<DataCache>();

            // Map data is fully parsed and sorted before tree data starts.
            yield return _readFile("map");
            yield return _readFile("tree");
        }

        /// <summary>
        /// 生成绘制地块的边缘数据
        /// </summary>
        private void _initEdgeLand()
        {
            // i runs -1..25, giving grid coordinates -2, 0, ..., 50 along the four sides at -2 and
            // 50: 27 tiles per side, 108 entries, each corner added twice.
            for (int i = -1; i < 26; i++)
                {
                    _landOuterData(-2, (short)(i * 2));
                    _landOuterData((short)(i * 2), -2);
                    _landOuterData(50, (short)(i * 2));
                    _landOuterData((short)(i * 2), 50);                    
                }
        }

        private void _landOuterData(short x, short y)
        {
            // Equals the size of type 5 in mapSizeDict, so ring tiles are offset like type-5 tiles
            // from the file.
            int bigSize = 40;

            DataCache dataLand = new DataCache();
                        dataLand.mapType = 5;
            // Same grid-to-world mapping as the map file: x = -2 gives -(-400 - 5000 + 200) =
            // 5200, and y = -2 gives -5200.
            dataLand.x = (short)(-(x * 200 - 5000 + bigSize * 10 / 2));
            dataLand.y = (short)(y * 200 - 5000 + bigSize * 10 / 2);
            dataLand.id = _landId(dataLand.x, dataLand.y);

            _landList.Add(dataLand);
        }

        public void Reset()
        {
            // If either object is absent, spawned objects are left unparented.
            land = GameObject.Find("Land");
            tree = GameObject.Find("Tree");

            treeObjectDict = new Dictionary<short, HashSet<GameObject>>();
            landObjectDict = new Dictionary<short, HashSet<GameObject>>();

            treePoolDict = new Dictionary<short, GameObjectPool>();
            // Pools use the same type numbers as treeNameDict and receive each resource path.
            foreach (short key in treeNameDict.Keys)
            {
                treePoolDict.Add(key, new GameObjectPool(TREE_POOL_SIZE, treeNameDict[key]));
            }

            landPoolDict = new Dictionary<short, GameObjectPool>();
            foreach (short key in mapNameDict.Keys)
            {
                landPoolDict.Add(key, new GameObjectPool(MAP_POOL_SIZE, mapNameDict[key]));
            }
        }

        /// <summary>
        /// 初始化地块资源定义、地块尺寸、树的资源定义
        /// </summary>
        private void _initConfig()
        {
                        this.mapNameDict = new Dictionary<short, string>()
            {
                {1, "Prefabs/Map/caodi_03"}, {2, "Prefabs/Map/caodi_03"}, {3, "Prefabs/Map/caodi_03"},
                {4, "Prefabs/Map/caodi_03"}, {5, "Prefabs/Map/caodi_05"},
                {11, "Prefabs/Map/shamo_01"}, {12, "Prefabs/Map/shamo_02"},
                {16, "Prefabs/Map/huoshan_01"}, {17, "Prefabs/Map/huoshan_02"},
                {21, "Prefabs/Map/xuedi_01"}, {22, "Prefabs/Map/xuedi_02"},
                {26, "Prefabs/Map/zhaoze_01"}, {27, "Prefabs/Map/zhaoze_02"},
                {31, "Prefabs/Map/teshudikuai_01"}, {32, "Prefabs/Map/teshudikuai_02"}, {33, "Prefabs/Map/teshudikuai_03"}, {34, "Prefabs/Map/teshudikuai_04"},
                {35, "Prefabs/Map/teshudikuai_05"}, {36, "Prefabs/Map/teshudikuai_06"}, {37, "Prefabs/Map/teshudikuai_07"}, {38, "Prefabs/Map/teshudikuai_08"}, {39, "Prefabs/Map/teshudikuai_09"}
            };
            this.mapSizeDict = new Dictionary<short, int>()
            {
                {1, 20}, {2, 20}, {3, 20}, {4, 20}, {5, 40},
                {11, 40}, {12, 80},
                {16, 40}, {17, 80},
                {21, 40}, {22, 80},
                {26, 40}, {27, 80},
                {31, 20}, {32, 20}, {33, 20}, {34, 20}, {35, 20}, {36, 20}, {37, 20}, {38, 20}, {39, 20}
            };
            this.treeNameDict = new Dictionary<short, string>()
            {
                // 草地
                {1, "Prefabs/Map/caodi_baijian/caodi_shitou02"}, {2, "Prefabs/Map/caodi_baijian/caodi_cao02"}, 
                {3, "Prefabs/Map/caodi_baijian/caodi_shu01"}, {4, "Prefabs/Map/caodi_baijian/caodi_shu03"}, {5, "Prefabs/Map/caodi_baijian/caodi_shu07"},
                {6, "Prefabs/Map/caodi_baijian/caodi_shu08"}, {7, "Prefabs/Map/caodi_baijian/caodi_shu11"}, {8, "Prefabs/Map/caodi_baijian/caodi_shu12"}, 

                // 沙漠
                {21, "Prefabs/Map/shamo_baijian/shamo_shitou01"}, {22, "Prefabs/Map/shamo_baijian/shamo_shitou02"}, 
                {23, "Prefabs/Map/shamo_baijian/shamo_shu01"}, {24, "Prefabs/Map/shamo_baijian/shamo_shu04"}, {25, "Prefabs/Map/shamo_baijian/shamo_shu05"}, 
                {26, "Prefabs/Map/shamo_baijian/shamo_xianrenzhang02"}, {27, "Prefabs/Map/shamo_baijian/shamo_xianrenzhang03"}, {28, "Prefabs/Map/shamo_baijian/shamo_xianrenzhang04"}, {29, "Prefabs/Map/shamo_baijian/shamo_xianrenzhang05"}, 
                
                // 火山
                {12, "Prefabs/Map/huoshan_baijian/huoshan_shu02"}, {13, "Prefabs/Map/huoshan_baijian/huoshan_shu03"}, {14, "Prefabs/Map/huoshan_baijian/huoshan_shu04"}, 
                {15, "Prefabs/Map/huoshan_baijian/huoshan_shu05"}, {16, "Prefabs/Map/huoshan_baijian/huoshan_shu06"}, 

                // 雪地
                {31, "Prefabs/Map/xuedi_baijian/xuedi_shu01"}, {32, "Prefabs/Map/xuedi_baijian/xuedi_shu02"}, {33, "Prefabs/Map/xuedi_baijian/xuedi_shu03"}, {34, "Prefabs/Map/xuedi_baijian/xuedi_shu05"},
                {35, "Prefabs/Map/xuedi_baijian/xuedi_shu07"}, {36, "Prefabs/Map/xuedi_baijian/xuedi_shu08"}, {37, "Prefabs/Map/xuedi_baijian/xuedi_shu09"}, 

                // 沼泽
                {41, "Prefabs/Map/zhaoze_baijian/zhaoze_shu03"}, {42, "Prefabs/Map/zhaoze_baijian/zhaoze_shu04"}, {43, "Prefabs/Map/zhaoze_baijian/zhaoze_shu08"}, {44, "Prefabs/Map/zhaoze_baijian/zhaoze_shu09"}, 
            };
        }

        /// <summary>
        /// 读入二进制数据文件
        /// </summary>
        private IEnumerator _readFile(string filename)
        {
            // Runs as a coroutine: polls the async load each frame, then parses on a worker thread
            // and polls complete until it is set, yielding a frame each time instead of waiting.
            ResourceRequest rq = Resources.LoadAsync<TextAsset>("Datas/" + filename);
            while (!rq.isDone) yield return null;
            byte[] bytes = ((TextAsset)rq.asset).bytes;
            bool complete = false;

            Thread thread = new Thread(() =>
            {
                List<DataCache> list = (filename == "tree" ? _treeList : _landList);
                int index = 0;

                // Each record is 5 bytes, one type byte then two 16-bit coordinates; trailing
                // bytes too few for a full record are ignored.
                while (index + 5 <= bytes.Length)
                {
                    byte mapType = _readByte(bytes, ref index);
                    short mapPosX = _readShort(bytes, ref index);
                    short mapPosY = _readShort(bytes, ref index);
                    DataCache mapData = new DataCache();
                    mapData.mapType = mapType;

                    if (filename == "tree")
                    {
                        mapData.x = mapPosX;
                        mapData.y = mapPosY;
                        mapData.id = _treeId(mapPosX, mapPosY);
                    }
                    else
                    {
                        int size;

                        // Grid position becomes world position: gridX 1, gridY 2 and size 40 give
                        // x = -(200 - 5000 + 200) = 4600 and y = 400 - 5000 + 200 = -4400. A type
                        // with no size keeps x, y and id unset but is still added.
                        if (filename == "map" && mapSizeDict.TryGetValue(mapType, out size))
                        {
                            mapData.x = (short)(-(mapPosX * 200 - 5000 + size * 10 / 2));
                            mapData.y = (short)(mapPosY * 200 - 5000 + size * 10 / 2);
                            mapData.id = _landId(mapData.x, mapData.y);
                        }
                    }
                    
                    list.Add(mapData);
                }

                if (filename == "map")
                {
                    // Ring tiles are added on the worker thread before sorting, so they are found
                    // like file tiles.
                    _initEdgeLand();
                }                  

                // CreateObject binary-searches with this comparer, so the list must be sorted by
                // it before any lookup.
                list.Sort(new IdCompare());
                // Set last, so the coroutine resumes only once the list is complete and sorted.
                complete = true;
            });

            thread.Start();

            while (!complete)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Quantises x and y into bitNum bits each and interleaves them into a 2*bitNum-bit id; 7
        /// bits give ids up to 16383, which fits a short, and 4 bits up to 255.
        /// </summary>
        private short _mapId(int bitNum, short x, short y)
        {
            BitArray combinedBits = _encodeXyBit(_getBits(x, bitNum, -MAX_POS * 5, MAX_POS * 5),
                _getBits(y, bitNum, -MAX_POS * 5, MAX_POS * 5));

            short objId = (short)_bitArray2Int(combinedBits);

            return objId;
        }

        private short _treeId(short x, short y)
        {
            // 7 bits split the 10000-unit range into 128 cells about 78 units wide.
            return _mapId(7, x, y);
        }

        private short _landId(short x, short y)
        {
            // 4 bits give 16 cells of 625 units per axis.
            return _mapId(4, x, y);
        }

        /// <summary>
        /// 计算位置所在的九宫格
        /// </summary>
        private HashSet<short> _mapId9(int bitNum, short x, short y) 
        {
            HashSet<short> ids = new HashSet<short>();
            // The point's own cell plus its eight neighbours, in cell units.
            Vector2[] offsets = new Vector2[] {Vector2.zero, Vector2.one, -Vector2.one, Vector2.up, Vector2.down, Vector2.left, Vector2.right, new Vector2(1, -1), new Vector2(-1, 1)};
            BitArray xBits = _getBits(x, bitNum, -MAX_POS * 5, MAX_POS * 5);
            BitArray yBits = _getBits(y, bitNum, -MAX_POS * 5, MAX_POS * 5);
            int xN = _bitArray2Int(xBits);
            int yN = _bitArray2Int(yBits);

            for (int i = 0; i < 9; i++)
            {
                // 位置转整数
                Vector2 os = offsets[i];
                // At the grid edge, -1 and 2^bitNum are re-encoded by their low bits only: -1
                // becomes all ones (15 for 4 bits) and 16 becomes 0, wrapping to the opposite
                // side.
                int newXN = xN + (int)os.x;
                int newYN = yN + (int)os.y;

                // 合并整数，生成键
                BitArray xBitArray = _int2BitArray(newXN, bitNum);
                BitArray yBitArray = _int2BitArray(newYN, bitNum);
                BitArray combinedBits = _encodeXyBit(xBitArray, yBitArray);
                short objId = (short)_bitArray2Int(combinedBits);
                // The set drops repeated ids.
                ids.Add(objId);
            }

            return ids;
        }

        private HashSet<short> _treeId9(short x, short y)
        {
            return _mapId9(7, x, y);
        }

        private HashSet<short> _landId9(short x, short y)
        {
            return _mapId9(4, x, y);
        }
        
        /// <summary>
        /// 设置树木可见性
        /// </summary>
        public void TreeVisible(Vector3 position, int offset, bool visible) {
            // Coordinates are truncated to short; the square reaches offset on each side of
            // position along x and z.
            short maxX = (short) (position.x + offset);
            short minX = (short) (position.x - offset);
            short maxY = (short) (position.z + offset);
            short minY = (short) (position.z - offset);
            // Only the cells of the four corners are checked, which covers every cell the square
            // touches only while 2*offset is below one tree cell width, about 78 units.
            HashSet<short> treeIds = new HashSet<short>() {_treeId(maxX, maxY), _treeId(maxX, minY), _treeId(minX, maxY), _treeId(minX, minY)};
            foreach (short treeId in treeIds) {
                HashSet<GameObject> currTreeObjs;

                if (treeObjectDict.TryGetValue(treeId, out currTreeObjs)) {
                    foreach (GameObject currTreeObj in currTreeObjs) {
                        Vector3 tree = currTreeObj.transform.position;

                        // Only trees inside the square whose active state differs are toggled.
                        if (tree.x >= minX && tree.x <= maxX && tree.z >= minY && tree.z <= maxY && currTreeObj.activeSelf != visible) 
                        {
                            currTreeObj.SetActive(visible);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建地块
        /// </summary>
        public void CreateLand(short x, short y, bool deleteOut = true)
        {
            // With deleteOut false, tiles in cells outside the 3x3 block are kept.
            CreateObject(false, x, y, deleteOut);
        }

        /// <summary>
        /// 创建树
        /// </summary>
        public void CreateTree(short x, short y)
        {
            CreateObject(true, x, y);
        }

        /// <summary>
        /// 创建地块/树
        /// </summary>
        private void CreateObject(bool isTree, short x, short y, bool deleteOut = true)
        {
            List<DataCache> list = isTree ? _treeList : _landList;
            Dictionary<short, HashSet<GameObject>> dict = isTree ? treeObjectDict : landObjectDict;
            Dictionary<short, GameObjectPool> poolDict = isTree ? treePoolDict : landPoolDict;
            // A tree call covers about 234 units square (3 cells of 78.125) and a tile call 1875
            // (3 cells of 625).
            HashSet<short> ids = isTree ? _treeId9(x, y) : _landId9(x, y);
            HashSet<DataCache> newData = new HashSet<DataCache>();

            // 创建元素
            foreach (short id in ids)
            {
                // Built cells are skipped, so repeating a call at the same spot spawns nothing;
                // cells with no data never get a key and are searched again on each call.
                if (!dict.ContainsKey(id))
                {
                    DataCache loc = new DataCache();
                    loc.id = id;

                    // BinarySearch returns any matching index, not necessarily the first, so the
                    // two scans widen it to every entry with this id; the start entry is visited
                    // twice and the set keeps it once.
                    int lIndex = list.BinarySearch(loc, new IdCompare());

                    if (lIndex >= 0)
                    {
                        // 上向搜索
                        int upIndex = lIndex;

                        while (true)
                        {
                            if (list[upIndex].id == id)
                            {
                                newData.Add(list[upIndex]);
                                // Stops at the list end or the first different id, relying on
                                // equal ids being adjacent after sorting.
                                upIndex++;
                                
                                if (upIndex >= list.Count)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }

                        // 下向搜索
                        int downIndex = lIndex;

                        while (true)
                        {
                            if (list[downIndex].id == id)
                            {
                                newData.Add(list[downIndex]);
                                downIndex--;

                                if (downIndex < 0)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // 回收范围外的对象
            if (deleteOut)
            {
                // Except is lazy over dict.Keys, so removals are collected in deleteKeys and
                // applied afterwards; removing while enumerating the keys would throw.
                IEnumerable<short> outerIds = dict.Keys.Except(ids);
                HashSet<short> deleteKeys = new HashSet<short>();

                foreach (short key in outerIds)
                {
                    HashSet<GameObject> outerObjects;

                    if (dict.TryGetValue(key, out outerObjects))
                    {
                        foreach (GameObject obj in outerObjects)
                        {
                            try
                            {
                                // Names are "land_<type>" or "tree_<type>", so words[1] is the
                                // pool key: "tree_12" goes back to pool 12. A numeric key with no
                                // pool leaves the object neither returned nor destroyed.
                                string[] words = obj.name.Split('_');

                                if (words.Length >= 2)
                                {
                                    short poolKey;

                                    if (short.TryParse(words[1], out poolKey))
                                    {
                                        GameObjectPool pool;

                                        if (poolDict.TryGetValue(poolKey, out pool))
                                        {
                                            pool.Return(obj, false);
                                        } 
                                    }
                                    else
                                    {
                                        // Unparsable names, and any exception while recycling,
                                        // fall back to destroying the object after 5 seconds.
                                        GameObject.Destroy(obj, 5f);
                                    }
                                }
                                else
                                {
                                    GameObject.Destroy(obj, 5f);
                                }
                            }
                            catch
                            {
                                GameObject.Destroy(obj, 5f);
                            }
                        }
                    }

                    // The key is removed even when nothing was recycled, so the cell counts as
                    // unbuilt again.
                    deleteKeys.Add(key);
                }

                foreach (short deleteKey in deleteKeys)
                {
                    dict.Remove(deleteKey);
                }
            }                   

            // 绘制范围内的物体
            foreach (DataCache data in newData)
            {
                // Types missing from the name or pool dictionaries give null and are not
                // registered.
                GameObject obj = isTree ? _generateTree(data.mapType, data.x, data.y) : _generateLand(data.mapType, data.x, data.y);

                if (obj != null)
                {
                    HashSet<GameObject> currObjs;

                    // Objects are filed under the id stored in their data, the cell they were
                    // found under.
                    if (!dict.TryGetValue(data.id, out currObjs)) {
                        currObjs = new HashSet<GameObject>();
                        dict.Add(data.id, currObjs);
                    }

                    currObjs.Add(obj);
                }
            }
        }

        private GameObject _generateLand(byte mapType, short x, short y)
        {
            string path;

            if (mapNameDict.TryGetValue(mapType, out path))
            {
                // Tiles are instantiated fresh from Resources on each call, not taken from
                // landPoolDict.
                GameObject obj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(path));
                obj.transform.position = new Vector3(x, 0, y);
                obj.name = "land_" + mapType;

                if (land != null)
                {
                    obj.transform.parent = land.transform;
                }

                return obj;
            }
            else
            {
                return null;
            }
        }

        private GameObject _generateTree(byte mapType, short x, short y)
        {
            string path;
            GameObjectPool pool;

            if (treeNameDict.TryGetValue(mapType, out path) && treePoolDict.TryGetValue(mapType, out pool))
            {
                // Trees come from their type's pool, which exists only after Reset.
                GameObject obj = pool.New;
                obj.transform.position = new Vector3(x, 0, y);
                obj.name = "tree_" + mapType;

                if (tree != null)
                {
                    obj.transform.parent = tree.transform;
                }

                return obj;
            }
            else
            {
                return null;
            }
        }

        private byte _readByte(byte[] bytes, ref int index)
        {
            byte r = bytes[index];
            index++;
            return r;
        }

        private short _readShort(byte[] bytes, ref int index)
        {
            // Reads big-endian: on little-endian machines the two bytes are reversed before
            // conversion, so bytes 0x01 0x02 give 258.
            byte[] tmp = new byte[2];
            Array.Copy(bytes, index, tmp, 0, 2);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(tmp);
            }

            index += 2;
            return BitConverter.ToInt16(tmp, 0);
        }

        private int _bitArray2Int(BitArray bitArray)
        {
            // Bit 0 is the most significant: bits 1,0,0,0 give 8.
            int value = 0;

            for (int i = 0; i < bitArray.Length; i++)
            {
                if (bitArray.Get(i))
                {
                    value |= (1 << (bitArray.Length - i - 1));
                }
            }

            return value;
        }

        private BitArray _int2BitArray(int number, int bitsNum)
        {
            BitArray myBitArray = new BitArray(bitsNum, false);

            for (int j = 0; j < bitsNum; j++) {
                // Inverse of _bitArray2Int: number | mask equals number only when that bit is
                // already set, and bits above bitsNum are ignored.
                myBitArray.Set(j, number == (number | (1 << (bitsNum - j - 1))));
            }

            return myBitArray;
        }

        private BitArray _getBits(int number, int bitsNum, int floor, int ceiling)
        {
            BitArray myBitArray = new BitArray(bitsNum, false);

            for (int i = 0; i < bitsNum; i++) {
                // Bisects the range: each bit records whether number is in the upper half. With
                // -5000..5000 and 4 bits, 0 gives 1,0,0,0, which is cell 8; values at or above the
                // ceiling give all ones and values below the floor all zeros.
                int median = (floor + ceiling) / 2;

                if (number >= median) {
                    myBitArray.Set(i, true);
                    floor = median;
                } else {
                    ceiling = median;
                }
            }

            return myBitArray;
        }

        private BitArray _encodeXyBit(BitArray xBits, BitArray yBits)
        {
            BitArray bitArray = new BitArray(xBits.Length + yBits.Length, false);

            for (int i = 0; i < xBits.Length; i++) {
                // x bits go to even positions and y bits to odd, so x holds the higher bit of each
                // pair once read by _bitArray2Int: x cell 1 and y cell 0 with 1 bit each give 2.
                bitArray.Set(i * 2, xBits.Get(i));
            }
            for (int j = 0; j < yBits.Length; j++) {
                bitArray.Set(j * 2 + 1, yBits.Get(j));
            }

            return bitArray;
        }
    }
    
}
