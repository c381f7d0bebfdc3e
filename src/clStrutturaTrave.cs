namespace briraDor
{
    /// <summary>
    /// The index constants must follow the order of clTraveLegno.tipi_combinazione.
    /// </summary>
    public static class clStrutturaTrave
    {
        // indici di clTraveLegno.tipi_combinazione
        public static class Tipocombinazione
        {
            public const int slu = 1; // "eccez./Sisma": coeff. parziale del materiale gm = 1
        }
    }
}
