/*
 * Converts integers to and from BitArrays whose first element holds the most significant bit. test
 * encodes a coordinate pair by repeatedly halving the range -5000 to 5000 and interleaves the x
 * and y bits.
 */
using System.Collections;
using UnityEngine;

public class Test : MonoBehaviour
{

    int xBitsNum = 0;
    int yBitsNum = 0;

    // Use this for initialization
    void Start()
    {

        // 7 in 7 bits becomes 0000111; bool GetHashCode gives 1 for true and 0 for false, so tmp
        // logs "0000111", and converting back logs 7.
        var ints = _int2BitArray(7, 7);
        string tmp = string.Empty;
        for (int i = 0; i < ints.Length; i++)
        {
            tmp += ints.Get(i).GetHashCode();
        }
        LogUtils.D(tmp);
        int result = _bitArray2Int(ints);
        LogUtils.D(result);
    }

    void test(int bitNum)
    {
        var xBits = _getBits(3900, bitNum, -5000, 5000);
        var yBits = _getBits(-3000, bitNum, -5000, 5000);
        var bits = _encodeXyBit(xBits, yBits);
        // The cast keeps only the low 16 bits of the interleaved value.
        short bitInt = (short)(_bitArray2Int(bits));
        LogUtils.D(bitInt);
    }

    BitArray _int2BitArray(int number, int bitsNum)
    {
        BitArray array = new BitArray(bitsNum, false);
        for (int i = 0; i < bitsNum; i++)
        {
            // Element i is set when the number already contains bit (bitsNum - i - 1), so index 0
            // is the most significant bit.
            array.Set(i, (number == (number | (1 << (bitsNum - i - 1)))));
        }
        return array;
    }

    int _bitArray2Int(BitArray bitArray)
    {
        int res = 0;

        for (int i = 0; i < bitArray.Length; i++)
        {
            if (bitArray.Get(i))
            {
                // Mirrors _int2BitArray: element i contributes 1 << (Length - i - 1).
                res |= (1 << (bitArray.Length - i - 1));
            }
        }
        return res;
    }

    BitArray _getBits(int number, int bitsNum, int floor, int ceiling)
    {
        BitArray result = new BitArray(bitsNum, false);
        for (int i = 0; i < bitsNum; i++)
        {
            // Each bit records whether the number is in the upper half of the current range. For
            // 3900: mid 0 gives 1, 2500 gives 1, 3750 gives 1, and 4375 gives 0, so 4 bits are
            // 1110. Values below the floor give all zeros and values above the ceiling give all
            // ones.
            int mid = (floor + ceiling) / 2;
            if (number >= mid)
            {
                result.Set(i, true);
                floor = mid;
            }
            else
            {
                ceiling = mid;
            }
        }
        return result;
    }

    BitArray _encodeXyBit(BitArray xBits, BitArray yBits)
    {
        BitArray result = new BitArray(xBits.Length + yBits.Length, false);
        for (int i = 0; i < xBits.Length; i++)
        {
            // x bits fill the even positions and y bits the odd ones, producing x0 y0 x1 y1 and so
            // on.
            result.Set(i * 2, xBits.Get(i));
        }

        for (int i = 0; i < yBits.Length; i++)
        {
            result.Set(i * 2 + 1, yBits.Get(i));
        }
        return result;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
