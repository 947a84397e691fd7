namespace CALMEDOR.Communications
{
}
