/* Stands in for mscoree.dll StrongNameSignatureVerificationEx: no strong-name checker here, so no signature is ever reported valid. */

int StrongNameSignatureVerificationEx(const void *filePath, int forceVerification, int *wasVerified)
{
	if (wasVerified)
		*wasVerified = 0;
	return 0;
}
