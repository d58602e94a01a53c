/*
 * One decoded sample. Cylinder and rpm are set only on samples that mark a spark.
 */
namespace CurrentTester
{
    struct MeasureStruct
    {
        public double timeStamp { get; set; }
        public double current { get; set; }
        public double voltage { get; set; }
        public int cylinder { get; set; }
        public double rpm { get; set; }
    }
}
