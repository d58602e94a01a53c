namespace CurrentTester2
{
    /// <summary>
    /// The service company's address, as the PDF header reads it from PTRegistry.
    /// </summary>
    public class CompanyData
    {
        public string CompanyName { get; set; }
        public string Street { get; set; }
        public string ZIP { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Web { get; set; }
    }
}
