/*
 * Record for one soldier type: id, star, troop counts, and the rate and count shown on the field.
 */
namespace war {

public class MilitaryData {
	public string sid;
	public int star;
	public int original;
	public int survive;
	public int showNum; //最终计算所得的兵种站位数量
	public float numberRate; //300%*25% = 75%
}
}
