namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// エンティティ基底クラス
    /// </summary>
    public class BaseEntity
    {
    }
}
