/*
 * Id and flag bits shared by data rows; Check is true if any bit in the mask is set.
 */
namespace data_kasa
{
	public class BaseData {
		
		public int id_;
		public int flag_;
    public BaseData() { }

    public bool Check(int bit) { return (flag_ & bit) != 0; }
	}

} // namespace data_kasa
