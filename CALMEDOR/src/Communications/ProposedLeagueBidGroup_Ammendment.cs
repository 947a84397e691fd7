namespace CALMEDOR.Communications
{
    
}
