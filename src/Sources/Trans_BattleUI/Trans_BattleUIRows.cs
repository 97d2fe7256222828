namespace Google2u
{
}
