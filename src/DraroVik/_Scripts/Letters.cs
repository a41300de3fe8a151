namespace DraroVik._Scripts
{
    /// <summary>
    /// One member for each grid letter; AlphabetData compares the name with the letter.
    /// </summary>
    public enum Letters
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
