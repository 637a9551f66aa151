namespace DORREVEX.DF.Domain
{
    /// <summary>
    /// 案例，视图所显示数据的归属
    /// </summary>
    public class Case
    {
    }
}
