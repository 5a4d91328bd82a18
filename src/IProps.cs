// 道具接口：传送点等可使用物
public interface IProps
{
    void Use();
}
