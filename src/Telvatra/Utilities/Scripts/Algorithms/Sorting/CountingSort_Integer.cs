namespace Telvatra.Utilities.Scripts.Algorithms.Sorting
{
    /// <summary>
    /// Counting sort of values within min ... max; the sorted copy is left in NewArray.
    /// </summary>
    public static class CountingSort_Integer
    {
        public static int[] NewArray;

        public static void Sort(int[] array, int min, int max)
        {
            int[] counts = new int[max - min + 1];
            for (int i = 0; i < array.Length; i++)
            {
                counts[array[i] - min]++;
            }

            NewArray = new int[array.Length];
            int next = 0;
            for (int value = 0; value < counts.Length; value++)
            {
                for (int c = 0; c < counts[value]; c++)
                {
                    NewArray[next++] = value + min;
                }
            }
        }
    }
}
