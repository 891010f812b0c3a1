public static class Program
{
    static void Main()
    {
    }
}
